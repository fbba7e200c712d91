/*
 * Names the rack positions, with load_position numbered 0 and the rest following in order.
 */
namespace MILEDEX.Common
{
    public enum RackPosition
    {
        load_position = 0,
        analysis_position,

        mix_position,
        lock_position,
        unknown_position,
    };
}
