using Microsoft.Xna.Framework;

namespace Physics
{
    /// <summary>
    /// A box for collisions, given by its half size along each axis.
    /// </summary>
    public class CollisionBox
    {
        public Vector3 HalfSize { get; set; }
    }
}
