/*
 * Rebuilds a TriangleInfo from the stream written by PrimitiveInfoWriter. It reads a holder count,
 * then for each holder its name, its triangles and its bounding volumes, in exactly the order the
 * writer emits them. A change to the field order on either side must be mirrored on the other, or
 * every later value is read from the wrong place.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Physics;

namespace CustomProcessors
{
    public class PrimitiveInfoReader : ContentTypeReader<TriangleInfo>
    {
        //! Main reader. Takes the data written from the PrimitiveInfoWriter object and creates an object with the same information.
        protected override TriangleInfo Read(ContentReader input, TriangleInfo existingInstance)
        {
            TriangleInfo ret;
            // When the loader passes an existing instance, the holders read here are added to it
            // instead of to a new object.
            if (existingInstance != null)
                ret = existingInstance;
            else
                ret = new TriangleInfo();

            int amountOfInfoHolders = input.ReadInt32();
            for (int holder = 0; holder < amountOfInfoHolders; holder++)
            {
                string indexString = input.ReadString();

                int amount = input.ReadInt32();
                Triangle[] triangles = new Triangle[amount];
                for (int i = 0; i < amount; i++)
                {
                    Vector3 pnt1 = input.ReadVector3();
                    Vector3 pnt2 = input.ReadVector3();
                    Vector3 pnt3 = input.ReadVector3();

                    triangles[i] = new Triangle(pnt1, pnt2, pnt3);
                }

                ret.AddTriangles(indexString, triangles);

                // C# evaluates arguments left to right, so the first ReadVector3 gives Min and the
                // second gives Max, matching the writer.
                ret[indexString].AABB = new BoundingBox(input.ReadVector3(), input.ReadVector3());
                ret[indexString].BSph = new BoundingSphere(input.ReadVector3(), input.ReadSingle());
                ret[indexString].OBB = new CollisionBox() { HalfSize = input.ReadVector3() };
            }
            return ret;
        }
    }
}
