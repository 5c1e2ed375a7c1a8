namespace branolix.m.Common
{
    /// <summary>
    /// The older version's name for <see cref="RenmeRen.Common.CommandLineArguments"/>.
    /// </summary>
    public class CommandLineArguments : global::RenmeRen.Common.CommandLineArguments
    {
        public CommandLineArguments(string[] args) : base(args)
        {
        }
    }
}
