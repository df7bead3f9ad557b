namespace SelleTo.ExtentionFunctions
{
    // The settings form imports this namespace; the extension it holds in use
    // (TimeSpanExtensions.RoundToNearestMinutes) is declared in SelleTo, where the activity form,
    // its only caller, finds it.
}
