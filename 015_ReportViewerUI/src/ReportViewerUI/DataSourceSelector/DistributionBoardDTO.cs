/*
 * One distribution board row; ToArray returns its values in the column order Id, Name,
 * Description.
 */
namespace ReportViewerUI.DataSourceSelector
{
    public class DistributionBoardDTO
    {
        public string Id;
        public string Name;
        public string Description;

        public string[] ToArray()
        {
            return new string[]{Id, Name, Description};
        }
    }
}
