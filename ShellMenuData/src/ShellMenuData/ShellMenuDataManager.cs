/*
 * Passes one menu-command record from one process to another through a fixed file in the temp
 * folder. Save writes the record there, and Load reads it back and then deletes the file. Both use
 * a private binary layout, so WriteRecord and ReadRecord must keep the same field order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using JalviVel.Common;

namespace ShellMenuData
{
  /// <summary>
  /// Manages marshalling of data to support menu commands within the Explorer context menu.
  /// </summary>
  public class ShellMenuDataManager
  {
    #region Data structures and constants
    /// <summary>
    /// Save and Load both use this one path.
    /// </summary>
    private static string ShellMenuDataFile = System.IO.Path.GetTempPath() + "\\EEShellMenuDataFile.dat";
    #endregion
    #region Operations
    /// <summary>
    /// Serialize a data record to file.
    /// </summary>
    /// <param name="DataRec"></param>
    public static void Save(ShellMenuDataRec DataRec)
    {
      using (FileStream fs = new FileStream(ShellMenuDataFile, FileMode.OpenOrCreate, FileAccess.Write)) {

        BinaryWriter bw = new BinaryWriter(fs, Encoding.UTF8);
        WriteRecord(bw, DataRec);
        bw.Flush();
      }
    }

    /// <summary>
    /// Deserialize data from file into data record and delete the file.
    /// </summary>
    /// <param name="DataRec"></param>
    public static void Load(ref ShellMenuDataRec DataRec)
    {
      // If the file is missing, DataRec keeps the value the caller passed in.
      if (File.Exists(ShellMenuDataFile)) {
        try {
          using (FileStream fs = new FileStream(ShellMenuDataFile, FileMode.Open, FileAccess.Read)) {
            BinaryReader br = new BinaryReader(fs, Encoding.UTF8);
            DataRec = ReadRecord(br);
          }

        }
        finally
        {
          // The delete sits in finally, so the file is removed even when reading throws.
          File.Delete(ShellMenuDataFile);
        }
      }
    }
    #endregion
    #region Record format
    private static void WriteRecord(BinaryWriter bw, ShellMenuDataRec DataRec)
    {
      // A leading flag marks a null record, and ReadRecord returns null when this flag is false.
      bw.Write(DataRec != null);
      if (DataRec == null)
        return;
      bw.Write((int)DataRec.Action);
      List<string> files = DataRec.InputFiles;
      // The count -1 marks a null list so that it differs from an empty one. For two files the
      // layout is 2, then a flag and a string for each file.
      bw.Write(files == null ? -1 : files.Count);
      if (files == null)
        return;
      foreach (string file in files) {
        bw.Write(file != null);
        if (file != null)
          bw.Write(file);
      }
    }

    private static ShellMenuDataRec ReadRecord(BinaryReader br)
    {
      if (!br.ReadBoolean())
        return null;
      ShellMenuDataRec rec = new ShellMenuDataRec();
      rec.Action = (CommandLineActions)br.ReadInt32();
      int count = br.ReadInt32();
      if (count < 0) {
        rec.InputFiles = null;
        return rec;
      }
      List<string> files = new List<string>();
      for (int i = 0; i < count; i++) {
        // Each entry's flag chooses between reading a string and adding null, matching the
        // per-file layout in WriteRecord.
        files.Add(br.ReadBoolean() ? br.ReadString() : null);
      }
      rec.InputFiles = files;
      return rec;
    }
    #endregion
  }
}
