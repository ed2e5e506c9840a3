namespace OneLineSpline.Scripts.Utilities
{
    /// <summary>
    /// Класс который содержит информацию о настройках и аккаунте игрока
    /// </summary>
    [System.Serializable]
    public class PlayerSettings
    {
        //Настройки 
        public bool   sounds;
        /// <summary>
        /// Serialized field names act as the stored keys, so renaming one loses values saved
        /// earlier.
        /// </summary>
        public bool   notifications;
     
        //настройки социальных сетей 
        public bool   liked;
        public bool   shared;
        public bool   rated;
        
        //Информация игрового аккаунта GameСenter/PlayGames
        public bool   isLogged;
        public string userId;
        public string userName;
        
        //Информация игрового аккаунта Facebook
        public bool isLoggedFB;
        /// <summary>
        /// Social network account state, tracked separately from the game service account above.
        /// </summary>
        public string userIdFB;
        public string userNameFB;
    }
}
