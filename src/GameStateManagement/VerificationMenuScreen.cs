namespace GameStateManagement
{
    /// <summary>
    /// Opened on M: asks to confirm showing the map, or hiding it when it is shown.
    /// </summary>
    class VerificationMenuScreen : MenuScreen
    {
        GameplayScreen gameplayScreen;
        bool mapVisible;

        public VerificationMenuScreen(GameplayScreen gameplayScreen, bool mapVisible)
            : base(mapVisible ? "Hide the map?" : "Show the map?")
        {
            this.gameplayScreen = gameplayScreen;
            this.mapVisible = mapVisible;
            entries.Add("Yes");
            entries.Add("No");
        }

        protected override void OnSelectEntry(int entry)
        {
            if (entry == 0)
                gameplayScreen.mapVisible = !mapVisible;
            ExitScreen();
        }
    }
}
