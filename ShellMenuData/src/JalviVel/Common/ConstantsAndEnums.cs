/*
 * Holds the named menu commands and the numbered action codes shared by the menu anchor and the
 * menu process.
 */
#region Using directives
#endregion
namespace JalviVel.Common
{
  public class Const
  {
    #region MenuCommands
    public const string EncryptCommandName = "EncryptCommand";
    public const string DecryptCommandName = "DecryptCommand";
    public const string ShredFileCommandName = "ShredFileCommand";
    public const string SFXExtractCommandName = "SFX";
    #endregion
  }


  /// <summary>
  /// Actions are written to the data file as integers, so changing these numbers changes how stored
  /// records are read.
  /// </summary>
  public enum CommandLineActions
  {
    Unknown = 0,
    Encrypt = 1,
    Decrypt = 2,
    Shred = 3,
    SFX = 4,
    Compressing = 5,
    Decompressing = 6

  }

}
