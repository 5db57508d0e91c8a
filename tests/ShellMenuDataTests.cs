/*
 * Saves ShellMenuDataRec records with ShellMenuDataManager and loads them back. The tests check
 * that the action and input files survive, that a Load after the file is consumed leaves its
 * argument unchanged, and that a null record, a null list and null entries return as null.
 */
using JalviVel.Common;
using ShellMenuData;
using Xunit;

// The record file in the temp folder is shared by every test that saves a command.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ShellMenuDataTests
{
    /// <summary>
    /// Load gets a fresh record rather than null. If Load left its argument alone, the test would
    /// see a default record instead of the saved one and fail.
    /// </summary>
    static ShellMenuDataRec RoundTrip(ShellMenuDataRec saved)
    {
        ShellMenuDataManager.Save(saved);
        var loaded = new ShellMenuDataRec();
        ShellMenuDataManager.Load(ref loaded);
        return loaded;
    }

    [Fact]
    public void SavedRecordLoadsBackOnce()
    {
        var saved = new ShellMenuDataRec { Action = CommandLineActions.Decrypt };
        saved.InputFiles.AddRange(new[] { "/tmp/a.txt", "/tmp/b.ee" });
        var loaded = RoundTrip(saved);
        Assert.Equal(CommandLineActions.Decrypt, loaded.Action);
        Assert.Equal(saved.InputFiles, loaded.InputFiles);

        ShellMenuDataManager.Load(ref loaded); // the file is gone: the argument stays
        Assert.Equal(saved.InputFiles, loaded.InputFiles);
    }

    [Fact]
    public void NullsComeBackAsTheyWent()
    {
        // Saving null and loading it replaces the non-null argument with null, so Load overwrites
        // the reference whenever a record file exists.
        Assert.Null(RoundTrip(null));
        // A new record starts with an empty, non-null InputFiles list. Here it is set to null
        // explicitly to check that null survives the round trip.
        Assert.Null(RoundTrip(new ShellMenuDataRec { InputFiles = null }).InputFiles);
        var saved = new ShellMenuDataRec();
        saved.InputFiles.AddRange(new[] { "a", null, "c" });
        Assert.Equal(new[] { "a", null, "c" }, RoundTrip(saved).InputFiles);
    }
}
