/*
 * Tests the physics types along the content pipeline. One test runs the sample model through
 * PrimitiveInfoProcessor with MonoGame's PipelineManager and checks the TriangleInfo on the
 * model's Tag and the TriangleList on each mesh's Tag. Two tests write TriangleInfo and
 * TriangleList values to an .xnb file with ContentCompiler and read them back through a
 * ContentManager. The other two check the bounds that Update computes and how AddTriangles merges
 * names. All tests share the points A to E.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Processors;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;
using Microsoft.Xna.Framework.Graphics;
using MonoGame.Framework.Content.Pipeline.Builder;
using Physics;
using Xunit;

namespace CustomProcessors.Tests
{
    public class JobTests
    {
        /// <summary>
        /// A, B, C and D are the corners of a 2 by 2 square in the y = 0 plane, and E rises to
        /// height 2 above edge AB to make a wall triangle.
        /// </summary>
        static readonly Vector3 A = new Vector3(-1, 0, -1), B = new Vector3(1, 0, -1),
            C = new Vector3(1, 0, 1), D = new Vector3(-1, 0, 1), E = new Vector3(0, 2, -1);

        //! Each triangle as its points in a fixed order, so that a winding turned on import still matches.
        static string[] Shapes(IEnumerable<Triangle> list)
        {
            // Sorting the point strings inside each triangle, and then the triangle strings, also
            // makes the comparison ignore the order of the triangles.
            return list.Select(t => string.Join(" ", new[] { t.Point1, t.Point2, t.Point3 }.Select(p => p.ToString()).OrderBy(s => s)))
                .OrderBy(s => s).ToArray();
        }

        static T RoundTrip<T>(object value)
        {
            // A new GUID folder for each call keeps separate round trips from reading each other's
            // asset.xnb.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            // The compiler looks for writers in the loaded assemblies; mgcb has loaded this one by now.
            Assert.NotNull(typeof(PrimitiveInfoWriter).Assembly);
            using (FileStream stream = File.Create(Path.Combine(dir, "asset.xnb")))
                new ContentCompiler().Compile(stream, value, TargetPlatform.DesktopGL, GraphicsProfile.Reach, false, dir, dir);
            // The manager's root is that folder, so "asset" resolves to the file just written.
            return new ContentManager(new GameServiceContainer(), dir).Load<T>("asset");
        }

        [Fact]
        public void ProcessorCollectsEachMeshOnceAndTagsIt()
        {
            string dir = AppContext.BaseDirectory;
            // Expects sample.obj beside the test binaries; the output and intermediate folders are
            // placed under that directory.
            PipelineManager manager = new PipelineManager(dir, Path.Combine(dir, "out"), Path.Combine(dir, "int"));
            // Registering the processor's assembly lets ProcessContent find
            // "PrimitiveInfoProcessor" by name.
            manager.AddAssembly(typeof(PrimitiveInfoProcessor).Assembly.Location);
            ModelContent model = (ModelContent)manager.ProcessContent(new PipelineBuildEvent
            {
                SourceFile = Path.Combine(dir, "sample.obj"),
                Importer = "FbxImporter",
                Processor = "PrimitiveInfoProcessor",
                Parameters = new OpaqueDataDictionary(),
            });

            TriangleInfo info = Assert.IsType<TriangleInfo>(model.Tag);
            // Each mesh name appears once, in mesh order.
            Assert.Equal(new[] { "Floor", "Wall" }, info.Indexes);
            Assert.Equal(Shapes(new[] { new Triangle(A, D, C), new Triangle(A, C, B) }), Shapes(info["Floor"]));
            Assert.Equal(Shapes(new[] { new Triangle(A, B, E) }), Shapes(info["Wall"]));
            // Floor's box spans from A at (-1,0,-1) to C at (1,0,1).
            Assert.Equal(new BoundingBox(A, C), info["Floor"].AABB);
            // Wall's points give min (-1,0,-1) and max (1,2,-1), so half of (2,2,0) is (1,1,0).
            Assert.Equal(new Vector3(1, 1, 0), info["Wall"].OBB.HalfSize);
            // Each mesh's Tag must be the very TriangleList stored under its name, not an equal
            // copy.
            foreach (ModelMeshContent mesh in model.Meshes)
                Assert.Same(info[mesh.Name], mesh.Tag);
        }

        [Fact]
        public void StoredTriangleInfoLoadsBackWithItsNamesPointsAndBounds()
        {
            TriangleInfo info = new TriangleInfo();
            info.AddTriangles("Floor", new[] { new Triangle(A, D, C), new Triangle(A, C, B) });
            info.AddTriangles("Wall", new[] { new Triangle(A, B, E) });
            info.Update();

            TriangleInfo loaded = RoundTrip<TriangleInfo>(info);

            Assert.Equal(info.Indexes, loaded.Indexes);
            foreach (string name in info.Indexes)
                AssertSameList(info[name], loaded[name]);
            // In an array the element reader is named from the writer's runtime type.
            AssertSameList(info["Wall"], RoundTrip<TriangleInfo[]>(new[] { info })[0]["Wall"]);
        }

        [Fact]
        public void StoredTriangleListsLoadBackEmptyOrNot()
        {
            TriangleList list = new TriangleList(new[] { new Triangle(A, B, E) });
            list.Update();
            AssertSameList(list, RoundTrip<TriangleList>(list));
            TriangleList empty = new TriangleList(new Triangle[0]);
            // An empty list has to round trip with its default bounds.
            AssertSameList(empty, RoundTrip<TriangleList>(empty));
            AssertSameList(list, RoundTrip<TriangleList[]>(new[] { list })[0]);
        }

        static void AssertSameList(TriangleList expected, TriangleList actual)
        {
            // Points are compared in stored order, so unlike Shapes this needs both the triangle
            // order and each triangle's winding to survive.
            Assert.Equal(expected.SelectMany(t => new[] { t.Point1, t.Point2, t.Point3 }),
                actual.SelectMany(t => new[] { t.Point1, t.Point2, t.Point3 }));
            Assert.Equal(expected.AABB, actual.AABB);
            Assert.Equal(expected.BSph, actual.BSph);
            Assert.Equal(expected.OBB.HalfSize, actual.OBB.HalfSize);
        }

        [Fact]
        public void UpdateBoundsTheTrianglesAndLeavesAnEmptyListAsItIs()
        {
            TriangleList list = new TriangleList(new[] { new Triangle(A, B, E) });
            list.Update();
            Assert.Equal(new BoundingBox(A, new Vector3(1, 2, -1)), list.AABB);
            Assert.Equal(BoundingSphere.CreateFromPoints(new[] { A, B, E }), list.BSph);
            Assert.Equal(new Vector3(1, 1, 0), list.OBB.HalfSize);

            TriangleList empty = new TriangleList(new Triangle[0]);
            empty.Update();
            // Update returns early on an empty list, so AABB keeps its default and HalfSize stays
            // zero from the new CollisionBox.
            Assert.Equal(new BoundingBox(), empty.AABB);
            Assert.Equal(Vector3.Zero, empty.OBB.HalfSize);
        }

        [Fact]
        public void AddTrianglesUnderANameThatIsThereAppendsToThatEntry()
        {
            TriangleInfo info = new TriangleInfo();
            info.AddTriangles("Wall", new[] { new Triangle(A, B, E) });
            info.AddTriangles("Floor", new Triangle[0]);
            // A second add under "Wall" appends to its entry, so "Wall" keeps first place ahead of
            // the empty "Floor".
            info.AddTriangles("Wall", new[] { new Triangle(E, B, A) });
            info.Update();

            Assert.Equal(new[] { "Wall", "Floor" }, info.Indexes);
            // Point1 of the two Wall triangles in the order they were added: A, then E.
            Assert.Equal(new[] { A, E }, info["Wall"].Select(t => t.Point1));
            Assert.Equal(new BoundingBox(A, new Vector3(1, 2, -1)), info["Wall"].AABB);
        }
    }
}
