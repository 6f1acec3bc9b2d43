using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Physics;

namespace Example
{
    /// <summary>
    /// Loads the sample model that the Content Builder built through PrimitiveInfoProcessor, prints
    /// the collision data that the readers hung on its Tags, then exits.
    /// </summary>
    public class ExampleGame : Game
    {
        private GraphicsDeviceManager m_Graphics;

        public ExampleGame()
        {
            m_Graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        protected override void LoadContent()
        {
            Model model = Content.Load<Model>("sample");

            // The model's Tag holds every mesh's triangles by name.
            TriangleInfo info = (TriangleInfo)model.Tag;
            foreach (string name in info.Indexes)
            {
                TriangleList list = info[name];
                Console.WriteLine("{0}: {1} triangles, AABB {2}, BSph {3}, OBB.HalfSize {4}",
                    name, list.Count, list.AABB, list.BSph, list.OBB.HalfSize);
            }

            // Each mesh's Tag holds its own triangles.
            foreach (ModelMesh mesh in model.Meshes)
                Console.WriteLine("mesh {0}: Tag holds {1} triangles", mesh.Name, ((TriangleList)mesh.Tag).Count);

            Exit();
        }

        public static void Main()
        {
            using (ExampleGame game = new ExampleGame())
                game.Run();
        }
    }
}
