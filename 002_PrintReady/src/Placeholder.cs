/*
 * Holds a name and a value as two plain, freely settable strings.
 */
namespace PrintReady
{
  public class Placeholder
  {
    private string strName;

    private string strValue;

    public string Name
    {
      get => strName;
      set => strName = value;
    }

    public string Value
    {
      get => strValue;
      set => strValue = value;
    }

    /// <summary>
    /// Sets nothing, so both strings stay null until their setters run.
    /// </summary>
    public Placeholder()
    {
    }
  }
}
