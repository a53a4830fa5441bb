using Xunit;

public class StartTests
{
    [Fact]
    public void MainSceneShowsTheMoney()
    {
        var run = new GameRun();
        string screen = run.Play("show Canvas/UI_MainGameView");
        Assert.Equal("1.12M", GameRun.Shown(screen, "Canvas/UI_MainGameView/text_MoneyText_All"));
    }
}
