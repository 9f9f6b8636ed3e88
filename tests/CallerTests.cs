/*
 * Runs public game calls from xUnit facts the way their callers would, each fact but the ColorUtil
 * one beginning with Game.Start on a new save. Facts act on the singletons and then check both the
 * live values and what a fresh load from the save returns. Where the effect is console output, the
 * captured Game.Log is cleared first so only the calls under test are checked.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Game;

/// <summary>
/// Public calls that no screen reaches, run as their callers would.
/// </summary>
public class CallerTests
{
    /// <summary>
    /// 150 coins is enough for one custom picture but not a second; the second save still goes
    /// through, so SaveCustomPicture itself does not refuse on a short balance.
    /// </summary>
    [Fact]
    public void SaveCustomPicture_CutsSavesChargesAndOwnsIt()
    {
        Start();
        Player.IncreaseCoin(150);
        // Red follows the column and green the row, so a resize that moved rows would change the
        // green values compared below.
        var texture = new Texture2D(20, 13);
        var pixels = new Color[20 * 13];
        for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color(i % 20 / 20f, i / 20 / 13f, 0.5f);
        texture.SetPixels(pixels);

        Assert.True(Player.CheckEnoughCustomPictureCoin());
        var first = DataManager.Instance.SaveCustomPicture(texture, PictureData.PuzzleType.PUZ_6X6);
        Assert.False(Player.CheckEnoughCustomPictureCoin());
        var second = DataManager.Instance.SaveCustomPicture(texture, PictureData.PuzzleType.PUZ_6X6);

        // The 20x13 source is stored as 18x12, and ids are numbered in order from C0000000.
        Assert.Equal(("C0000000", 18, 12), (first.Id, first.Width, first.Height));
        Assert.Equal("C0000001", second.Id);
        // Charged with the balance clamped at 0.
        Assert.Equal((0, 3), (Player.GetCoin(), Player.GetTicket()));
        Assert.True(Player.HasPictures.ContainsKey("C0000001"));
        // The stored texture matches ResizeTexture of the source to 18x12; green alone is
        // compared, within 1/255, one step of an 8-bit channel.
        var expected = ColorUtil.ResizeTexture(texture, 18, 12).GetPixels();
        var saved = DataManager.Instance.GetTexture("C0000000").GetPixels();
        for (int i = 0; i < expected.Length; i++) Assert.Equal(expected[i].g, saved[i].g, 1 / 255.0);

        // A new start reads the custom data back.
        ForgetData();
        DataManager.Instance.Load();
        Assert.Equal(PictureData.PictureType.USER_CUSTOM, DataManager.Instance.GetPictureData("C0000001").pictureType);
    }

    /// <summary>
    /// Switching all three options off is saved at once, as GameOptionData.Load shows, and makes
    /// music, sound and haptic calls write nothing.
    /// </summary>
    [Fact]
    public void Options_PersistAndTakeEffect()
    {
        Start();
        var options = DataManager.Instance.GameOptionData;
        options.SetBGM(false);
        options.SetSound(false);
        options.SetVibration(false);
        Assert.False(GameOptionData.Load().Vibration);
        Log.GetStringBuilder().Clear();

        SoundManager.Instance.PlayBGM(SoundManager.BGM_SOUND.BGM_6X6PUZZLE);
        SoundManager.Instance.PlaySound(SoundManager.SFX_SOUND.SFX_BUTTON_1);
        VibrationCtrl.Instance.Haptic(MoreMountains.NiceVibrations.HapticTypes.Success);
        Assert.Equal("", Log.ToString());

        // The guide circle follows a stroke only while its option is on.
        OpenPicture("00001");
        TapPiece(0, 0);
        // Pressing on a line's start shows its path length less one, the cells after the start, in
        // GuideCount.
        var line = Lines.Find(l => l.Path.Count > 1);
        Input.Press(Camera.main.WorldToScreenPoint(BoardManager.Instance.GetCellPos(line.StartPoint)));
        Engine.Frame();
        Assert.Equal((line.Path.Count - 1).ToString(), Find("GuideCount").GetComponent<TextMesh>().text);
        // Releasing ends the first stroke before the option changes, so the next press starts a
        // new one that must make no circle.
        Input.Release(Input.mousePosition);
        Engine.Frame();
        options.SetGuideCircle(false);
        Input.Press(Input.mousePosition);
        Engine.Frame();
        Assert.Null(Find("GuideCircle(Clone)"));
        Assert.False(GameOptionData.Load().GuideCircle);
    }

    [Fact]
    public void Ads_ShowByRatioOrWhenMust_HandTheVideoResultOn_AndStopOnRemoveAds()
    {
        Start();
        Log.GetStringBuilder().Clear();
        ShowResult? result = null;

        // The first display call logs an interstitial and the reward video hands Finished straight
        // to its callback; the true flag forces a show.
        AdsManager.Instance.OpenDisplayAds();
        AdsManager.Instance.OpenRewardVideoAds(r => result = r);
        Assert.Contains("[ad] interstitial", Log.ToString());
        Assert.Equal(ShowResult.Finished, result);
        Assert.True(AdsManager.Instance.OpenDisplayAds(null, true));
        // The fixed seed makes the 1000 calls repeatable; 250 to 350 shows brackets a show ratio
        // near 30 percent.
        UnityEngine.Random.InitState(1);
        var shown = 0;
        for (int i = 0; i < 1000; i++) shown += AdsManager.Instance.OpenDisplayAds(null) ? 1 : 0;
        Assert.InRange(shown, 250, 350);

        // The cool-down of the magic item video.
        Assert.True(Player.IsShowableMagicItemVideoAds(out _));
        // The remaining time, read from a reloaded PlayerData, lies within 5 seconds below the
        // full cool-down, which shows the start time was saved.
        Player.UpdateMagicItemVideoAdsTime();
        Assert.False(PlayerData.Load().IsShowableMagicItemVideoAds(out var remain));
        Assert.InRange(remain.TotalSeconds, Constants.MagicItemVideoAdsCoolTimeSec - 5, Constants.MagicItemVideoAdsCoolTimeSec);

        // After RemoveAds even the forced call returns false, nothing is logged, and the flag is
        // saved.
        DataManager.Instance.GameOptionData.SetRemoveAds();
        Log.GetStringBuilder().Clear();
        AdsManager.Instance.OpenDisplayAds();
        Assert.False(AdsManager.Instance.OpenDisplayAds(null, true));
        Assert.Equal("", Log.ToString());
        Assert.True(GameOptionData.Load().RemoveAds);
    }

    [Fact]
    public void ColorUtil_ResizesAndMatchesColours()
    {
        var source = new Texture2D(4, 1);
        source.SetPixels(new[] { Color.red, Color.green, new Color(0, 0, 1), Color.white });

        // Box average: new x=1 covers source columns 1 and 2; x=0 only column 0.
        var anti = ColorUtil.ResizeTexture_Anti(source, 2, 1).GetPixels();
        // Green (0,1,0) and blue (0,0,1) average to (0,0.5,0.5).
        Assert.Equal(new[] { Color.red, new Color(0, 0.5f, 0.5f) }, anti);

        var flat = new Texture2D(3, 2);
        flat.SetPixels(new[] { Color.gray, Color.gray, Color.gray, Color.gray, Color.gray, Color.gray });
        // Every source pixel is grey, so each of the 5x4 pixels is grey whichever one it samples,
        // and the result uses point filtering.
        var resized = ColorUtil.ResizeTexture(flat, 5, 4);
        Assert.Equal((5, 4, FilterMode.Point), (resized.width, resized.height, resized.filterMode));
        Assert.All(resized.GetPixels(), c => Assert.Equal(Color.gray, c));

        // White to black gives 3, not the square root of 3: each of red, green and blue adds 1 and
        // alpha adds 0.
        Assert.Equal(3f, ColorUtil.ColorDistance(Color.white, Color.black));
        var palette = new List<Color> { Color.red, Color.green, Color.red };
        // Red stands at index 0 and 2; the tie returns 0, the first. An empty palette also gives
        // 0.
        Assert.Equal(0, ColorUtil.ClosestMatch(new Color(0.9f, 0.1f, 0), palette));
        Assert.Equal(1, ColorUtil.ClosestMatch(new Color(0.2f, 0.9f, 0.1f), palette));
        Assert.Equal(0, ColorUtil.ClosestMatch(Color.red, new List<Color>()));
    }

    [Fact]
    public void Es2Types_WriteAndReadBackTheirComponents()
    {
        Start();
        var line = new GameObject().AddComponent<LineRenderer>();
        line.startWidth = 0.3f;
        line.endColor = Color.red;
        line.sortingOrder = 4;
        line.positionCount = 2;
        line.SetPositions(new[] { new Vector3(1, 2), new Vector3(3, 4) });
        var text = new GameObject().AddComponent<UnityEngine.UI.Text>();
        text.alignment = TextAnchor.LowerRight;
        text.fontStyle = FontStyle.Bold;
        text.hideFlags = HideFlags.DontSave;
        var rect = new GameObject().AddComponent<RectTransform>();
        rect.hideFlags = HideFlags.HideInHierarchy;
        var canvas = new GameObject().AddComponent<CanvasRenderer>();
        canvas.hideFlags = HideFlags.NotEditable;

        // The four types write into one ES2Writer and are read back from a reader over it in the
        // same order.
        var writer = new ES2Writer();
        new ES2UserType_UnityEngineLineRenderer().Write(line, writer);
        new ES2UserType_UnityEngineUIText().Write(text, writer);
        new ES2UserType_UnityEngineRectTransform().Write(rect, writer);
        new ES2UserType_UnityEngineCanvasRenderer().Write(canvas, writer);
        var reader = new ES2Reader(writer);
        var line2 = (LineRenderer)new ES2UserType_UnityEngineLineRenderer().Read(reader);
        var text2 = (UnityEngine.UI.Text)new ES2UserType_UnityEngineUIText().Read(reader);
        var rect2 = (RectTransform)new ES2UserType_UnityEngineRectTransform().Read(reader);
        var canvas2 = (CanvasRenderer)new ES2UserType_UnityEngineCanvasRenderer().Read(reader);

        Assert.NotSame(line, line2);
        Assert.Equal((0.3f, Color.red, 4, 2), (line2.startWidth, line2.endColor, line2.sortingOrder, line2.positionCount));
        var positions = new Vector3[2];
        line2.GetPositions(positions);
        Assert.Equal(new Vector3(3, 4), positions[1]);
        Assert.Equal((TextAnchor.LowerRight, FontStyle.Bold, HideFlags.DontSave), (text2.alignment, text2.fontStyle, text2.hideFlags));
        Assert.Equal(HideFlags.HideInHierarchy, rect2.hideFlags);
        Assert.Equal(HideFlags.NotEditable, canvas2.hideFlags);
    }
}
