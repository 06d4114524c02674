/*
 * Drives the main menu by hover and click lines and checks, in order, the display swaps between
 * the white and plain button images, the switches from the start page to the settings and credits
 * panels and back, and the loading screen whose progress bar reaches 1 before scene 1 loads.
 */
using Xunit;

public class MenuTests
{
    [Fact]
    public void HoverSwapsImagesButtonsSwitchPanelsAndPlayLoadsTheLevel()
    {
        string output = Play.Run("hover=ButtonSettings\nhover=ButtonPlay\nclick=ButtonSettings\nclick=ButtonSettingsPanelBack\n"
            + "click=ButtonQuestionmark\nclick=ButtonCreditsPanelBack\nclick=ButtonPlay\n0.1");

        Play.InOrder(output, "SettingsWhite display = None", "  Settings display = Flex",
            "SettingsWhite display = Flex", "  Settings display = None", "PlayWhite display = None", "  Play display = Flex",
            "StartPage display = None", "SettingsPanel display = Flex", "SettingsPanel display = None", "StartPage display = Flex",
            "StartPage display = None", "CreditsPanel display = Flex", "CreditsPanel display = None", "StartPage display = Flex",
            "LoadingScreen shown", "MainMenu hidden", "ProgressBar value = 0.333", "ProgressBar value = 1", "scene 1 loaded");
    }
}
