/*
 * Defines the language codes, numbered explicitly from zero.
 */
namespace Updater
{
    public enum Language { INT = 0, GER = 1, NED = 2, AUT = 3, CHE = 4, NOR = 5, CZE = 6, ITA = 7, POL = 8 }
}
