/*
 * Rebuilds a single TriangleList from the layout PrimitiveListWriter emits: the triangle count,
 * three points per triangle, the box corners, the sphere centre and radius, and the OBB half size.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Physics; //the runtime

namespace CustomProcessors
{
    public class PrimitiveListReader : ContentTypeReader<TriangleList>
    {
        //! Main reader. Reads the triangles followed by the AABB, BSph, and OBB data.
        protected override TriangleList Read(ContentReader input, TriangleList existingInstance)
        {
            int amount = input.ReadInt32();
            Triangle[] triangles = new Triangle[amount];
            for (int i = 0; i < amount; i++)
            {
                Vector3 pnt1 = input.ReadVector3();
                Vector3 pnt2 = input.ReadVector3();
                Vector3 pnt3 = input.ReadVector3();

                triangles[i] = new Triangle(pnt1, pnt2, pnt3);
            }

            // existingInstance is not used; a new list is built from the triangles just read.
            TriangleList ret = new TriangleList(triangles);

            ret.AABB = new BoundingBox(input.ReadVector3(), input.ReadVector3());

            ret.BSph = new BoundingSphere(input.ReadVector3(), input.ReadSingle());

            // The stream holds only HalfSize for the OBB, so that is the only value the new
            // CollisionBox takes from it.
            ret.OBB = new CollisionBox() { HalfSize = input.ReadVector3() };
            
            return ret;
        }
    }
}
