using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Content.Pipeline.Processors;
using Microsoft.Xna.Framework.Graphics; 

using Physics;

namespace CustomProcessors
{
    /// <summary>
    /// Uses ModelProcessor to collect triangles for each mesh part, keyed by the parent node's
    /// name, and attaches them as Tags.
    /// </summary>
    [ContentProcessor(DisplayName = "Model - TriangleInfo")]
    public class PrimitiveInfoProcessor : ModelProcessor
    {
        //! This object processes actual Model data into a primitive collider object using
        //! information from the content pipeline, for use in collision(s).

        private TriangleInfo m_Info = new TriangleInfo();

        protected override void ProcessVertexChannel(GeometryContent geometry,
                            int vertexChannelIndex, ContentProcessorContext context)
        {
            // The base processing runs first, so geometry is read after the standard channel
            // handling. This runs once for each vertex channel; the triangles are collected on the
            // first only, so each geometry's triangles are collected once.
            base.ProcessVertexChannel(geometry, vertexChannelIndex, context);
            if (vertexChannelIndex != 0)
                return;

            //Stores triangle points. Used to create a primitiveList object. 
            List<Triangle> list = new List<Triangle>();

            // Indices are read in groups of three as a triangle list. Any leftover indices are
            // skipped; for example, 7 indices give 2 triangles.
            for (int i = 0; i < geometry.Indices.Count - 2; i += 3)
            {
                //Get them vertices!
                Vector3 pos1 = geometry.Vertices.Positions[geometry.Indices[i]];
                Vector3 pos2 = geometry.Vertices.Positions[geometry.Indices[i + 1]];
                Vector3 pos3 = geometry.Vertices.Positions[geometry.Indices[i + 2]];

                //Put them in a list of triangles. 
                list.Add(new Triangle(pos1, pos2, pos3));
            }

            //And add the stuff to our primitive holding object.
            m_Info.AddTriangles(geometry.Parent.Name, list.ToArray());
            // Update runs after every add, so that node's entry reflects all of its geometry parts
            // so far.
            m_Info[geometry.Parent.Name].Update();
        }

        public override ModelContent Process(NodeContent input,
            ContentProcessorContext context)
        {
            // The base Process calls ProcessVertexChannel, so m_Info is filled by the time the
            // loop below runs.
            ModelContent ret = base.Process(input, context);
            
            //Iterate the meshes of the model.
            foreach (string name in m_Info.Indexes)
            {
                foreach (ModelMeshContent meshContent in ret.Meshes)
                {
                    // The names must match exactly, case included, for a mesh to
                    // receive its entry as its Tag.
                    if (string.Compare(name, meshContent.Name) == 0)
                    {
                        meshContent.Tag = m_Info[name]; //And add the object to it.
                    }
                }
            }

            // The whole set is refreshed once all meshes are collected, and then stored on the
            // model itself.
            m_Info.Update();
            ret.Tag = m_Info;
            return ret;
        }
    }
}
