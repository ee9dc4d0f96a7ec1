/*
 * Holds one process-wide profession string in a static field that any code can read or replace.
 */
namespace ReportViewerUI.Services
{
  public static class ProfessionService
  {
    private static string profession;
    public static string Profession
    {
      get
      {
        return profession;
      }
      set
      {
        profession = value;
      }
    }
  }
}
