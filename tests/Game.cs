using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

// The engine stand-in and the game's singletons are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as example/ does, on a new save, and plays it through the host's commands.
/// </summary>
public static class Game
{
    public static StringWriter Log;

    public static void Start(string scene = "Main")
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory("nns").FullName;
        Engine.Reset();
        ForgetData();
        FirstPuzzlePlayGuideIcon.IsShow = false;
        UnityEngine.Random.InitState(7);
        Log = new StringWriter();
        System.Console.SetOut(Log);
        Scenes.Register();
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>
    /// The next DataManager.Instance is a new one, as on a new start of the program.
    /// </summary>
    public static void ForgetData() =>
        typeof(SimpleSingleton<DataManager>).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

    public static PlayerData Player => DataManager.Instance.PlayerData;

    public static GameObject Find(string name, int n = 1) =>
        Engine.Objects.Where(go => go.name == name && go.activeInHierarchy).Skip(n - 1).FirstOrDefault();

    public static int Count(string name) => Engine.Objects.Count(go => go.name == name && go.activeInHierarchy);

    public static string Text(string name, int n = 1) => Find(name, n).GetComponent<UILabel>().text;

    public static string Localized(string key) => SA.GoogleDoc.Localization.GetLocalizedString(key);

    public static void Click(string name, int n = 1) => Host.Click(name, n);

    public static void Wait(float seconds) => Engine.Run(seconds);

    /// <summary>
    /// Lists the picture in scene Main and chooses it, which loads the puzzle scene.
    /// </summary>
    public static void OpenPicture(string id)
    {
        if (!Player.HasPictures.ContainsKey(id)) Player.AddPicture(id);
        MainUIManager.Instance.AddPictureListData(id);
        Click("Background", Count("Background"));
        Engine.Frame();
    }

    /// <summary>
    /// A custom 6x6 picture of one piece whose rows each have their own colour.
    /// </summary>
    public static string StripedPicture()
    {
        var texture = new Texture2D(6, 6);
        var pixels = new Color[36];
        for (int i = 0; i < 36; i++) pixels[i] = new Color(i / 6 / 6f, 0.5f, 1f);
        texture.SetPixels(pixels);
        return DataManager.Instance.SaveCustomPicture(texture, PictureData.PuzzleType.PUZ_6X6).Id;
    }

    public static void Tap(Vector3 world) => Host.Drag(world.x, world.y);

    public static void TapPiece(int row, int col) => Tap(PictureManager.Instance.GetGridPosVector(new GridPoint(row, col)));

    public static List<StitchLine> Lines =>
        (List<StitchLine>)typeof(BoardManager).GetField("_lines", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(BoardManager.Instance);

    /// <summary>
    /// Drags along a path of cells of the open board.
    /// </summary>
    public static void Draw(IEnumerable<GridPoint> path) =>
        Host.Drag(path.Select(BoardManager.Instance.GetCellPos).SelectMany(p => new[] { p.x, p.y }).ToArray());

    /// <summary>
    /// Draws each line of the open board that is more than one cell along its own path.
    /// </summary>
    public static void DrawAllLines()
    {
        foreach (var line in Lines.Where(l => l.Path.Count > 1).ToList()) Draw(line.Path);
    }

    public static int Knots => Engine.Objects.Count(go => go.GetComponent<BoardObject.Knot>() != null);
}
