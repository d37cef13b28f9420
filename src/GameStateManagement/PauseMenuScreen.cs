namespace GameStateManagement
{
    /// <summary>
    /// Opened on Escape: the game's sounds pause until "Resume Game"; "Quit Game" stops them all
    /// and ends the program.
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {
        GameplayScreen gameplayScreen;

        public PauseMenuScreen(GameplayScreen gameplayScreen) : base("Paused")
        {
            this.gameplayScreen = gameplayScreen;
            entries.Add("Resume Game");
            entries.Add("Quit Game");
            gameplayScreen.Pause();
        }

        protected override void OnSelectEntry(int entry)
        {
            if (entry == 0)
            {
                gameplayScreen.Resume();
                ExitScreen();
            }
            else
            {
                gameplayScreen.Shutdown();
                ScreenManager.Game.Exit();
            }
        }
    }
}
