/*
 * Turns command-line arguments into a result holding NoArgs, IsValid and Command. Only the exact
 * pairs "-exec add" and "-exec remove" are valid, and any other input leaves IsValid false.
 */
namespace MelleVia.PrintProcessor.Util
{
    public class ArgsParser
    {
        public const string KEY_EXEC = "-exec";
        public const string VALUE_ADD = "add";
        public const string VALUE_REMOVE = "remove";


        /// <summary>
        /// NoArgs stays true unless exactly two non-empty arguments are given. For example,
        /// {"-exec","list"} gives NoArgs false with IsValid false, and three arguments give NoArgs
        /// true.
        /// </summary>
        public IResultParser Parse(string[] args)
        {
           
            var result = new ResultParser();

            if (args == null || args.Length == 0)
            {
                result.Command = CommandParser.None;
                result.NoArgs = true;
                return result;
            }
            
           
            result.NoArgs = true;

            if (args.Length == 2)
            {
               
                if (!string.IsNullOrEmpty(args[0]) && !string.IsNullOrEmpty(args[1]))
                {
                    result.NoArgs = false;

                    // Matching is case-sensitive, so "-EXEC" or "Add" is rejected.
                    if (args[0] == KEY_EXEC)
                    {
                        switch (args[1])
                        {                                                      
                            case VALUE_ADD:
                                result.Command = CommandParser.Add;
                                result.IsValid = true;
                                break;
                            case VALUE_REMOVE:
                                result.Command = CommandParser.Remove;
                                result.IsValid = true;
                                break;
                        }
                    }
                }
            }

            return result;
        }

    }

    public class ResultParser:IResultParser
    {
        public bool NoArgs { get; set; }
        public bool IsValid { get; set; }
        public CommandParser Command { get; set; }
    }
}
