/*
 * Plain value type holding a 2D position and a velocity.
 */
namespace SRLibWrapper
{
    public struct URMPoint
    {
        public float X;
        public float Y;
        public float vel;
    }
}
