namespace AppVisibilityNotifyLib
{
    // Summary:
    //     Specifies what is currently visible on the screen.
    public enum OS_VISIBILITY
    {
        //
        // Summary:
        //     Specifies that os visibility not start.
        NONE,
        //
        // Summary:
        //     Specifies that is desktop os visibility.
        DESKTOP,
        //
        // Summary:
        //     Specifies that is startmenu os visibility.
        STARTMENU,
        //
        // Summary:
        //     Specifies that is metro app os visibility.
        METRO_APP,
    }
}
