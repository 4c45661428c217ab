/*
 * Compilation options; only the Boo variant has a setting: whether named arguments become
 * interpreter variables (default true) or are passed to ProgramMain.
 */
namespace DalreTix.Base.Scripting
{
    public class slCompilerOptions
    {

    }

    public class slBooCompilerOptions : slCompilerOptions
    {
        public bool TreatNamedArgsAsVariables = true;

        public slBooCompilerOptions()
        {
            
        }
        public slBooCompilerOptions(bool treatNamedArgsAsVariables)
        {
            this.TreatNamedArgsAsVariables = treatNamedArgsAsVariables;
        }
    }
}
