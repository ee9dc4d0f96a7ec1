/*
 * Option flags handed with a viewpoint to the host's view and zoom calls.
 */
namespace BCF_Manager
{
    public class Settings
    {
        public bool showComponentColor;
        public uint maxNumberOfComponents;
        public bool linkSelectedObjects = true;
        public bool linkVisibleObjects;
        public bool linkNoObjects;
        public bool saveSelected;
    }
}
