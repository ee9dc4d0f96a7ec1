/*
 * Tells the geometry dialog which geometry type to build and whether location is known.
 */
namespace GalleTraRegisterBoxManagedUI.Models
{
    public class StartRegisterGeometryViewModel
    {
        public enum GeometryType { Point, Line, Polygon };
        public bool LocationAvailable { get; set; }
        public GeometryType GeometryToBeRegistered { get; set; }


    }
}
