/*
 * Lists professions with explicit, non-contiguous values; casting other integers gives unnamed
 * values.
 */
namespace ReportViewer.Interfaces {
    public enum WeldavikProfessions {
        None = 0,
        Bld = 2,
        Elp = 5,
        Hcs = 6,
        Ven = 7
    }
}
