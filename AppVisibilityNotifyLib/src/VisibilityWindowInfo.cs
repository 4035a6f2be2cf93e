namespace AppVisibilityNotifyLib
{
    //
    // Summary:
    //     Additional information passed with a visibility change.
    public class VisibilityWindowInfo
    {
    }
}
