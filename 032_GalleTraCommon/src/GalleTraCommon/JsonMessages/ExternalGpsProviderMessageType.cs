namespace GalleTraCommon.JsonMessages
{
    /// <summary>
    /// JSON message types that are used in communication between GalleTra and external GPS providers
    /// via ExternalGpsProvider class
    /// </summary>
    public enum ExternalGpsProviderMessageType
    {
        /// <summary>
        /// The numeric values are part of the message contract with external providers, so
        /// renumbering or reordering breaks existing providers.
        /// </summary>
        configureGps = 0, // Setup the connection URLs
        getLocation = 1, // External provider need to reponse with LocationData message
        closeGps = 2, // Drop current state, close all underlaying connections
        locationData = 3, // Response with position along with DOP values and other provider specific details
    }
}
