/*
 * Pairs a comment text, empty by default, with an optional viewpoint.
 */
namespace BCF_Manager
{
    public class Comment
    {
        public ViewPoint viewPoint;
        public string comment = "";
    }
}
