/*
 * Serializes a TriangleInfo for the content pipeline: the number of named holders, then for each
 * holder its name, triangle count, three points per triangle, and its box, sphere and OBB half
 * size. PrimitiveInfoReader, named by GetRuntimeReader, reads the same fields in the same order.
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
    public class PrimitiveInfoWriter : ContentTypeWriter<TriangleInfo>
    {
        //! Main  Writer. The main write function for the Infoholding object. Used in processor. !
        protected override void Write(ContentWriter output, TriangleInfo primitiveInfo)
        {
            // The holder count comes first so the reader knows how many name-and-triangle records
            // follow.
            output.Write(primitiveInfo.Indexes.Length);
            foreach (string indexString in primitiveInfo.Indexes)
            {
                output.Write(indexString);

                // The count comes before the points so the reader can size its array; a holder
                // with two triangles writes 2 followed by six Vector3 values.
                output.Write(primitiveInfo[indexString].Count);
                foreach (Triangle triangle in primitiveInfo[indexString])
                {
                    output.Write(triangle.Point1);
                    output.Write(triangle.Point2);
                    output.Write(triangle.Point3);
                }

                output.Write(primitiveInfo[indexString].AABB.Min);
                output.Write(primitiveInfo[indexString].AABB.Max);
                output.Write(primitiveInfo[indexString].BSph.Center);
                output.Write(primitiveInfo[indexString].BSph.Radius);
                output.Write(primitiveInfo[indexString].OBB.HalfSize);
            }
        }

        //! Where the runtime type is.
        public override string GetRuntimeType(TargetPlatform targetPlatform)
        {
            return typeof(TriangleInfo).AssemblyQualifiedName;
        }


        //! Where the runtime reader is.
        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            // The loader finds the reader by this assembly-qualified name, so renaming the
            // reader's class, namespace or assembly means changing this string.
            return "CustomProcessors.PrimitiveInfoReader, CustomProcessors, Version=1.0.0.0, Culture=neutral";
        }
    }
}
