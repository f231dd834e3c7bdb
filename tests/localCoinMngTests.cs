using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class localCoinMngTests
{
    static Text text() { return new GameObject("text", typeof(RectTransform), typeof(Text)).GetComponent<Text>(); }

    [Fact]
    public void countsCoinsAndFlipBonuses()
    {
        // timeScale is static and other tests leave it at 0 or 1.25. The fade timing below assumes
        // 1.
        Time.timeScale = 1;
        localCoinMng coins = new GameObject("localCoins").AddComponent<localCoinMng>();
        coins.notificTxt = new[] { text(), text(), text() };
        coins.coinTxt = text();
        coins.line = new GameObject("line", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        coins.hideSpeed = 2;
        // One frame lets the component start before it is scored.
        EngineLoop.RunFrame();

        coins.scoreIncrement();
        Assert.Equal("1", coins.coinTxt.text);

        // nothing for one flip or a low jump
        coins.scoreIncrement(1, 2, 8);
        coins.scoreIncrement(2, 0.4f, 8);
        Assert.Equal(1, coins.coinCount);

        // 1 + 3 for the double flip + 1 for height + 1 for distance = 6.
        coins.scoreIncrement(2, 2, 8);
        Assert.Equal("6", coins.coinTxt.text);
        Assert.Equal(new[] { "Double flip + 3", "Height + 1", "Distance + 1" }, System.Array.ConvertAll(coins.notificTxt, t => t.text));
        // 6 + 9 = 15. Here only the flip earns a note, and the unused slots are emptied.
        coins.scoreIncrement(3, 4, 1);
        Assert.Equal(15, coins.coinCount);
        Assert.Equal(new[] { "Triple flip + 9", "", "" }, System.Array.ConvertAll(coins.notificTxt, t => t.text));

        // the notes fade out three seconds later
        program.wait(4);
        Assert.Equal("", coins.notificTxt[0].text);
        Assert.Equal(0, coins.line.color.a);

        coins.clear();
        Assert.Equal("0", coins.coinTxt.text);
    }
}
