namespace GalleTraRegisterBoxManagedUI.Views
{
    /// <summary>
    /// Raised to ask for a point at the current location.
    /// </summary>
    public delegate void CreatePointWhereIAmClickedHandler();
}
