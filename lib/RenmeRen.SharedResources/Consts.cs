namespace RenmeRen.SharedResources
{
    public static class Consts
    {
        /// <summary>
        /// The RenmeRen player, installed beside the maker's other programs.
        /// </summary>
        public static class Player
        {
            public const string FILENAME_EXE = "RenmeRen.exe";
        }
    }

    public static class PlayerConsts
    {
        /// <summary>
        /// The file beside the player that holds its start arguments.
        /// </summary>
        public const string RUN_FILE_FILENAME = "RenmeRen.run";
    }
}
