/*
 * Builds each scene in code: Register hands the engine one builder per scene name and also creates
 * the equip-item prefabs named in the item sheets. Each builder assembles objects through the
 * small helpers at the end. Those helpers add components, parent children, mark prefab parts as
 * assets and wire buttons to a target's method by name. Builders also set Host.FallThrough, the
 * one piece of static state they share, so that only the puzzle scene turns a plain click into a
 * piece selection.
 */
using System;
using System.Linq;
using SA.GoogleDoc;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The engine's part of the game's scenes, built in code as the engine would load them: objects,
    /// components, the inspector's field values, button wiring and the prefabs of Resources. No scene
    /// file is written; the art is blank.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            // Each name here is the one Engine.LoadScene takes, as Program does with its default
            // of Main.
            Engine.AddScene("Main", BuildMain);
            Engine.AddScene("PicturePuzzle", BuildPicturePuzzle);
            Engine.AddScene("Tutorial", BuildTutorial);

            // Resources/EquipItem/<Point|Knot>/<id>: a prefab for each item of the shipped sheets.
            foreach (var id in ItemIds("ItemData_Point"))
            {
                // A point prefab gets a Count child with a TextMesh and a MeshRenderer because
                // Point.Set writes the line's cell count through GetComponentInChildren<TextMesh>.
                var point = Asset("Point_" + id);
                Add<SpriteRenderer>(point);
                var count = Child("Count", point);
                Add<TextMesh>(count);
                Add<MeshRenderer>(count);
                // Add returns the component, so .gameObject gives back the prefab's root object,
                // which is registered under the Resources path.
                Resources.Add("EquipItem/Point/" + id, Add<BoardObject.Point>(point).gameObject);
            }
            foreach (var id in ItemIds("ItemData_Knot"))
            {
                // Knot prefabs get no Count child, since Knot has no Set that writes a count.
                var knot = Asset("Knot_" + id);
                Add<SpriteRenderer>(knot);
                Resources.Add("EquipItem/Knot/" + id, Add<BoardObject.Knot>(knot).gameObject);
            }
        }

        /// <summary>
        /// Reads the worksheet's column starting at A1 through the sheet API and drops empty cells,
        /// so blank rows in the sheet make no prefab.
        /// </summary>
        static string[] ItemIds(string worksheet) =>
            API.GetArray<string>("NNS", new CellRange("A1", RanageDirection.Collumn), worksheet).Where(id => id != "").ToArray();

        static void BuildMain()
        {
            // FallThrough is static and outlives a scene, so it is reset here; otherwise a click
            // in the main menu would still call the puzzle scene's PieceSelect.
            Host.FallThrough = null;
            Camera();
            Sound();

            var main = Add<MainUIManager>(new GameObject("MainUIManager"));
            main.CoinText = Label("CoinText", main.gameObject);
            main.TicketText = Label("TicketText", main.gameObject);

            // One cell prefab feeds the picture list as its CellPrefab; the cell's Background
            // button calls the cell's own StartPuzzle.
            var pictureCell = Add<PictureListItem>(Asset("PictureListItem"));
            pictureCell.PictureTexture = Add<UITexture>(Child("PictureTexture", pictureCell.gameObject));
            pictureCell.UnknownPicture = Sprite("UnknownPicture", pictureCell.gameObject, "unknown_picture").gameObject;
            pictureCell.ProgressText = Label("ProgressText", pictureCell.gameObject);
            pictureCell.CompleteGradeText = Label("CompleteGradeText", pictureCell.gameObject);
            pictureCell.Background = Button("Background", pictureCell.gameObject, pictureCell, "StartPuzzle");
            main.PictureList = Add<UIReuseGrid>(Child("PictureList", main.gameObject));
            main.PictureList.CellPrefab = pictureCell;

            // The same item cell prefab serves both the point list and the knot list.
            var itemCell = Add<ItemListItem>(Asset("ItemListItem"));
            itemCell.PriceText = Label("PriceText", itemCell.gameObject);
            itemCell.ItemSprite = Sprite("ItemSprite", itemCell.gameObject, "");
            itemCell.EquipState = Sprite("EquipState", itemCell.gameObject, "equip").gameObject;
            itemCell.UnEquipState = Sprite("UnEquipState", itemCell.gameObject, "unequip").gameObject;
            Button("ItemButton", itemCell.gameObject, itemCell, "OnClickItem");
            main.ItemListTab = Add<ItemListTab>(Child("ItemListTab", main.gameObject));
            main.ItemListTab.PointList = Add<UIReuseGrid>(Child("PointList", main.ItemListTab.gameObject));
            main.ItemListTab.PointList.CellPrefab = itemCell;
            main.ItemListTab.KnotList = Add<UIReuseGrid>(Child("KnotList", main.ItemListTab.gameObject));
            main.ItemListTab.KnotList.CellPrefab = itemCell;

            // The gacha dialog starts inactive. Its opener lives under MainUIManager so it can be
            // clicked while the dialog is hidden, since Host.Click only finds objects that are
            // active in the hierarchy.
            var gacha = Add<PictureGatchaDialog>(new GameObject("PictureGatchaDialog"));
            var machine = Sprite("GatchaMachine", gacha.gameObject, "gatcha_machine_0");
            gacha.GatchaMachineSprite = Add<UISpriteAnimationCtrl>(machine.gameObject);
            gacha.GatchaMachineSprite.SpriteNames = new[] { "gatcha_machine_0", "gatcha_machine_1", "gatcha_machine_2" };
            // GatchaButton and CloseButton are made with no target, so no onClick delegate is
            // added to them here.
            gacha.GatchaButton = Button("GatchaButton", gacha.gameObject);
            gacha.NotGatchaButton = Sprite("NotGatchaButton", gacha.gameObject, "not_gatcha").gameObject;
            gacha.CloseButton = Button("CloseButton", gacha.gameObject);
            gacha.GradeSprite = Sprite("GradeSprite", gacha.gameObject, "");
            gacha.gameObject.SetActive(false);
            Button("OpenGatchaButton", main.gameObject, gacha, "Open");

            // Dialog returns the alert already deactivated.
            main.AlertDialog = Dialog();

            Add<FirstGachaGuideIcon>(Sprite("FirstGachaGuideIcon", main.gameObject, "guide_gatcha").gameObject);
            Add<FirstPuzzlePlayGuideIcon>(Sprite("FirstPuzzlePlayGuideIcon", main.gameObject, "guide_puzzle").gameObject);
        }

        static void BuildPicturePuzzle()
        {
            var camera = Camera();
            // BoardManager.Open turns this camera's pan and zoom off while a board is shown.
            Add<ZoomPanCamera>(camera.gameObject);
            // The coin effect hangs under the camera, and BoardManager finds it with
            // FindObjectOfType. Only this scene makes one; the tutorial's boards run without it
            // because Complete returns for a tutorial before the effect is used.
            var coinDrop = Add<CoinDropEffect>(Child("CoinDropEffect", camera.gameObject));
            coinDrop.CoinPrefab = Renderer(Asset("Coin")).gameObject;
            Sound();

            var picture = Add<PictureManager>(new GameObject("PictureManager"));
            picture.PiecePrefab = Add<PicturePiece>(Renderer(Asset("PicturePiece")).gameObject);
            picture.CompletePieceEffect = Renderer(Asset("CompletePieceEffect")).gameObject;
            // A plain click that no UI takes reaches the picture only in this scene: Host.Drag
            // invokes this when every point of the finger stays within its click threshold.
            Host.FallThrough = () => PictureManager.Instance.PieceSelect();

            // Board() is shared with the tutorial scene.
            Board();

            var ui = Add<PuzzleUIManager>(new GameObject("PuzzleUIManager"));
            ui.BackButton = Button("BackButton", ui.gameObject, ui, "OnClickBackButton");
            ui.ShareButton = Button("ShareButton", ui.gameObject, ui, "OnClickShareButton");
            ui.ResetButton = Button("ResetButton", ui.gameObject, ui, "OnClickResetPuzzleButton");
            ui.DrawCount = Label("DrawCount", ui.gameObject);
            // DrawCount_Grade is a child of the DrawCount label, not of the UI root.
            ui.DrawCount_Grade = Label("DrawCount_Grade", ui.DrawCount.gameObject);
            ui.MagicItemObject = Child("MagicItemObject", ui.gameObject);
            ui.MagicItem_ProtectCount = Label("MagicItem_ProtectCount", ui.MagicItemObject);
            ui.MagicItem_PuzzleClearCount = Label("MagicItem_PuzzleClearCount", ui.MagicItemObject);
            Button("ProtectButton", ui.MagicItemObject, ui, "OnClickMagicItem_Protect");
            Button("PuzzleClearButton", ui.MagicItemObject, ui, "OnClickMagicItem_PuzzleClear");

            // Each sub-menu is built with its buttons wired to its own methods and then
            // deactivated, so its children stay out of Host.Show and Host.Click while it is
            // hidden.
            ui.SharePictureMenu = Add<SharePictureUI>(Child("SharePictureUI", ui.gameObject));
            ui.SharePictureMenu.ScreenShotObj = Add<UITexture>(Child("ScreenShot", ui.SharePictureMenu.gameObject));
            Button("ShareSendButton", ui.SharePictureMenu.gameObject, ui.SharePictureMenu, "Share");
            Button("ShareCloseButton", ui.SharePictureMenu.gameObject, ui.SharePictureMenu, "Close");
            ui.SharePictureMenu.gameObject.SetActive(false);

            ui.PictureResultMenu = Add<PictureResultUI>(Child("PictureResultUI", ui.gameObject));
            // The reward text is fixed at build time from Constants.GetRewardTicket.
            ui.PictureResultMenu.RewardTicketLabel = Label("RewardTicketLabel", ui.PictureResultMenu.gameObject, "+" + Constants.GetRewardTicket());
            ui.PictureResultMenu.CompletePercentLabel = Label("CompletePercentLabel", ui.PictureResultMenu.gameObject);
            ui.PictureResultMenu.CompleteGradeLabel = Label("CompleteGradeLabel", ui.PictureResultMenu.gameObject);
            ui.PictureResultMenu.gameObject.SetActive(false);

            ui.PuzzleResetMenu = Add<PuzzleResetUI>(Child("PuzzleResetUI", ui.gameObject));
            ui.PuzzleResetMenu.WarningText = Label("WarningText", ui.PuzzleResetMenu.gameObject);
            Button("ResetYesButton", ui.PuzzleResetMenu.gameObject, ui.PuzzleResetMenu, "OnClickYes");
            Button("ResetNoButton", ui.PuzzleResetMenu.gameObject, ui.PuzzleResetMenu, "OnClickNo");
            ui.PuzzleResetMenu.gameObject.SetActive(false);

            var effects = Add<MagicItemEffectManager>(new GameObject("MagicItemEffectManager"));
            effects.Protect = Add<MagicItemEffect_Protect>(Renderer(Asset("ProtectEffect")).gameObject);
            var puzzleClear = Add<MagicItemEffect_PuzzleClear>(Asset("PuzzleClearEffect"));
            puzzleClear.Icon = Renderer(Child("Icon", puzzleClear.gameObject));
            effects.PuzzleClear = puzzleClear;
        }

        static void BuildTutorial()
        {
            Host.FallThrough = null;
            Camera();
            Sound();
            Board();

            var tutorial = Add<TutorialManager>(new GameObject("TutorialManager"));
            // The four tutorial steps share the TutorialManager's object and are listed in order
            // from 01 to 04.
            tutorial.Tutorials = new TutorialBase[]
            {
                Add<Tutorial_01>(tutorial.gameObject), Add<Tutorial_02>(tutorial.gameObject),
                Add<Tutorial_03>(tutorial.gameObject), Add<Tutorial_04>(tutorial.gameObject),
            };
            tutorial.NoticeText = Label("NoticeText", tutorial.gameObject);
            tutorial.CompleteEffect = Renderer(Child("CompleteEffect", tutorial.gameObject)).gameObject;
            // The completion effect starts hidden.
            tutorial.CompleteEffect.SetActive(false);

            var warning = Add<TutorialWarningBoxUI>(new GameObject("TutorialWarningBoxUI"));
            warning.WarningText = Label("WarningText", warning.gameObject);
            // OKButton has no target, so no onClick delegate is added to it here.
            warning.OKButton = Button("OKButton", warning.gameObject);
        }

        static Camera Camera()
        {
            // The MainCamera tag is what Camera.main finds; Host.Drag and BoardManager use it to
            // map between screen and world. At z -10 the camera sits behind the board, whose cells
            // lie at z 0.
            var camera = Add<Camera>(new GameObject("Main Camera") { tag = "MainCamera" });
            camera.transform.position = new Vector3(0, 0, -10);
            return camera;
        }

        /// <summary>
        /// The SoundManager with a clip for each BGM and SFX value, in the enums' order.
        /// </summary>
        static void Sound()
        {
            var sound = Add<SoundManager>(new GameObject("SoundManager"));
            // NONE gets no clip, so the BGM array holds one clip for each other name, in
            // declaration order.
            sound._bgmClips = Clips(Enum.GetNames(typeof(SoundManager.BGM_SOUND)).Where(n => n != "NONE"));
            sound._sfxClips = Clips(Enum.GetNames(typeof(SoundManager.SFX_SOUND)));
        }

        /// <summary>
        /// Each clip is made with only its name set.
        /// </summary>
        static AudioClip[] Clips(System.Collections.Generic.IEnumerable<string> names) =>
            names.Select(n => new AudioClip { name = n }).ToArray();

        static void Board()
        {
            // These are the two prefabs BoardManager instantiates: the clone made on completion
            // and the guide circle shown while drawing.
            var board = Add<BoardManager>(new GameObject("BoardManager"));
            board.CompletePieceClonePrefab = Add<CompletePieceClone>(Renderer(Asset("CompletePieceClone")).gameObject);
            board.CompletePieceClonePrefab.EffectTimeSec = 0.5f;
            var guide = Renderer(Asset("GuideCircle")).gameObject;
            // BoardManager sets the remaining cell count on the guide circle during a stroke, so
            // the prefab carries a text child for it.
            var count = Child("GuideCount", guide);
            Add<TextMesh>(count);
            Add<MeshRenderer>(count);
            board.GuideCirclePrefab = Add<GuideCircle>(guide);
        }

        static YesNoAlertDialog Dialog()
        {
            var dialog = Add<YesNoAlertDialog>(new GameObject("YesNoAlertDialog"));
            dialog.Content = Label("Content", dialog.gameObject);
            dialog.YesButton = Button("YesButton", dialog.gameObject);
            dialog.NoButton = Button("NoButton", dialog.gameObject);
            dialog.gameObject.SetActive(false);
            return dialog;
        }

        /// <summary>
        /// Asset passes a new object to Engine.MakeAsset and returns what that gives back; every
        /// prefab built here, from cells to pieces and effects, starts this way.
        /// </summary>
        static GameObject Asset(string name) => Engine.MakeAsset(new GameObject(name));

        static GameObject Child(string name, GameObject parent)
        {
            var go = new GameObject(name);
            // With worldPositionStays false the child keeps its local position at the origin, so
            // it sits at its parent's position.
            go.transform.SetParent(parent.transform, false);
            // A child of a prefab is a part of the prefab.
            if (!Engine.Objects.Contains(parent)) Engine.MakeAsset(go);
            return go;
        }

        static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

        static UILabel Label(string name, GameObject parent, string text = "")
        {
            var label = Add<UILabel>(Child(name, parent));
            label.text = text;
            return label;
        }

        static UISprite Sprite(string name, GameObject parent, string spriteName)
        {
            var sprite = Add<UISprite>(Child(name, parent));
            sprite.spriteName = spriteName;
            return sprite;
        }

        static SpriteRenderer Renderer(GameObject go) => Add<SpriteRenderer>(go);

        /// <summary>
        /// With a target, the button's onClick list gets an NGUI EventDelegate that calls the named
        /// method on that target; Host.Click fires it by sending OnClick to the button.
        /// </summary>
        static UIButton Button(string name, GameObject parent, MonoBehaviour target = null, string method = null)
        {
            var button = Add<UIButton>(Child(name, parent));
            if (target != null) button.onClick.Add(new EventDelegate(target, method));
            return button;
        }
    }
}
