/*
 * Lists the calendar transfer directions, export or import, plus None.
 */
namespace LCARS_Terminal {
    public enum ICalMode {
        None,
        Export,
        Import
    }
}
