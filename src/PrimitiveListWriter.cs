/*
 * Writes one TriangleList in the same layout as one holder in PrimitiveInfoWriter, but without a
 * name: the triangle count, each triangle's points, then the AABB, the bounding sphere and the OBB
 * half size. PrimitiveListReader reads them back in this order.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;

using Physics;

namespace CustomProcessors
{
    [ContentTypeWriter]
    public class PrimitiveListWriter : ContentTypeWriter<TriangleList>
    {
        //! Main writer. Writes the triangles followed by the AABB, BSph, and OBB data.
        protected override void Write(ContentWriter output, TriangleList primitiveList)
        {
            // Written first so the reader can allocate its triangle array before it reads any
            // points.
            output.Write(primitiveList.Count);
            foreach (Triangle triangle in primitiveList)
            {
                output.Write(triangle.Point1);
                output.Write(triangle.Point2);
                output.Write(triangle.Point3);
            }

            output.Write(primitiveList.AABB.Min);
            output.Write(primitiveList.AABB.Max);
            output.Write(primitiveList.BSph.Center);
            output.Write(primitiveList.BSph.Radius);
            output.Write(primitiveList.OBB.HalfSize);
        }

        //! Where the runtime type is.
        public override string GetRuntimeType(TargetPlatform targetPlatform)
        {
            return typeof(TriangleList).AssemblyQualifiedName;
        }


        //! Where the runtime reader is.
        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            // The loader resolves the reader by this assembly-qualified name, so this string must
            // change if the reader's class, namespace or assembly version changes.
            return "CustomProcessors.PrimitiveListReader, CustomProcessors, Version=1.0.0.0, Culture=neutral";
        }
    }
}
