/*
 * Supplies a read-only path string for the git executable.
 */
namespace Archiver.Util {
    public interface IGitLocation {
        string PathToGitExe {
            get;
        }
    }
}
