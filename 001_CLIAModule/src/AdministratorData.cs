/*
 * Keeps the CLIA administrator settings in static fields shared by the whole process and stores
 * them in one binary file on the device. SaveSettings writes the five values in a fixed order and
 * LoadSettings reads them back in that same order, so the two methods must change together. Both
 * swallow every exception, so a missing or unwritable file gives the caller no error.
 */
using System.IO;

namespace CLIAModule
{

  public class AdministratorData
  {
    public static bool EnableCLIAFunctionality = false;

    public static int MinimumLength = 6;

    public static bool AllowEmptyPassword = false;

    public static bool ForceMixedCharacters = true;

    public static bool AuthorizeAlways = false;

    /// <summary>
    /// A fixed path on the device's flash store. FileMode.Create does not create folders, so the
    /// folder must already exist for SaveSettings to succeed.
    /// </summary>
    private const string ADMINISTRATORS_SETTINGS_FILENAME = "\\NAND Store\\MCU\\CLIA\\AdministratorSettings.Dat";

    public static void LoadSettings()
    {
      try
      {
        FileStream fileStream = new FileStream(ADMINISTRATORS_SETTINGS_FILENAME, FileMode.Open, FileAccess.Read);
        try
        {
          BinaryReader binaryReader = new BinaryReader(fileStream);
          try
          {
            // The fields are reset only after the file has opened. If the file is missing, the
            // FileStream constructor throws and the fields keep their current values. A short file
            // throws partway through, so earlier fields hold the values read and later ones keep
            // these defaults.
            EnableCLIAFunctionality = true;
            MinimumLength = 6;
            AllowEmptyPassword = false;
            ForceMixedCharacters = true;
            AuthorizeAlways = false;

            EnableCLIAFunctionality = binaryReader.ReadBoolean();
            MinimumLength = binaryReader.ReadInt32();
            AllowEmptyPassword = binaryReader.ReadBoolean();
            ForceMixedCharacters = binaryReader.ReadBoolean();
            AuthorizeAlways = binaryReader.ReadBoolean();
          }
          finally
          {
            binaryReader.Close();
          }
        }
        finally
        {
          fileStream.Close();
        }
      }
      catch { }
    }

    public static void SaveSettings()
    {

      try
      {
        FileStream fileStream = new FileStream(ADMINISTRATORS_SETTINGS_FILENAME, FileMode.Create, FileAccess.Write);
        try
        {
          BinaryWriter binaryWriter = new BinaryWriter(fileStream);
          try
          {
            // The layout is bool, Int32, bool, bool, bool, which is 1 + 4 + 1 + 1 + 1 = 8 bytes.
            binaryWriter.Write(EnableCLIAFunctionality);
            binaryWriter.Write(MinimumLength);
            binaryWriter.Write(AllowEmptyPassword);
            binaryWriter.Write(ForceMixedCharacters);
            binaryWriter.Write(AuthorizeAlways);

          }
          finally
          {
            binaryWriter.Close();
          }
        }
        finally
        {
          fileStream.Close();
        }
      }
      catch { }
    }
  }
}
