/*
 * Three states: idle, pointing right or pointing left.
 */
namespace QuataDorCapture
{
    enum Status
    {
        idle,
        pointingRight,
        pointingLeft
    }

}
