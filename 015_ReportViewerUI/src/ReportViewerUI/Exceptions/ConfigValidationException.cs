/*
 * Exception whose Message returns exactly the string given to the constructor instead of the base
 * message.
 */
using System;
namespace ReportViewerUI.Exceptions
{
  public class ConfigValidationException : Exception
  {
    private string m_message;

    public ConfigValidationException( string message )
    {
      m_message = message;
    }

    public override string Message
    {
      get
      {
        return m_message;
      }
    }
  }
}
