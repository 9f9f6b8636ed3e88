/*
 * Loads and serves game data: official puzzle pictures and equip item definitions read row by row
 * from the "NNS" spreadsheet, user-made pictures stored with ES3, and the saved PlayerData and
 * GameOptionData. Load must run before the getters, because the dictionaries and both data objects
 * are only filled there. Ids starting with 'C' go to the custom picture store and all others to
 * the official one. SaveCustomPicture writes a new custom picture, its image and its purchase in
 * one call. GetGatchaPicture draws an official picture the player does not own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SA.GoogleDoc;

public class DataManager : SimpleSingleton<DataManager>
{
    private bool _load;

    // 공식 제공 퍼즐 데이터
    private Dictionary<string, PictureData> _officialPictureDic;
    // 사용자 커스텀 퍼즐 데이터
    private Dictionary<string, PictureData> _customPictureDic;

    /// <summary>
    /// Keyed by item id. LoadEquipItemData fills them from two separate worksheets, one for points
    /// and one for knots.
    /// </summary>
    private Dictionary<string, EquipItemData> _pointEquipItemDic;
    private Dictionary<string, EquipItemData> _knotEquipItemDic;

    /// <summary>
    /// 유저 데이터
    /// </summary>
    private PlayerData _playerData;
    public PlayerData PlayerData => _playerData;

    /// <summary>
    /// 환경설정 데이터
    /// </summary>
    private GameOptionData _gameOptionData;
    public GameOptionData GameOptionData => _gameOptionData;

    private DataManager()
    { }
    
    public List<EquipItemData> GetPointItemDataList()
    {
        return _pointEquipItemDic.Values.ToList();
    }

    public List<EquipItemData> GetKnotItemDataList()
    {
        return _knotEquipItemDic.Values.ToList();
    }
    
    /// <summary>
    /// 초기화
    /// </summary>
    public void Load()
    {
        // Repeated calls return at once, so data loaded by the first call stays for the session.
        if(_load) return;

        LoadPictureData();

        LoadEquipItemData();
        
        // These are the only assignments of the player and option objects, so the PlayerData and
        // GameOptionData properties return null before Load.
        _playerData = PlayerData.Load();
        _gameOptionData = GameOptionData.Load();

        _load = true;
    }

    // 장착 아이템 데이터 로드
    private void LoadEquipItemData()
    {
        string documentName = "NNS";

        _pointEquipItemDic = LoadItemData(documentName, "ItemData_Point", EquipItemData.EquipType.POINT);
        _knotEquipItemDic = LoadItemData(documentName, "ItemData_Knot", EquipItemData.EquipType.KNOT);
    }
    
    // 구글 스프레드 시트에서 아이템 데이터를 가져옴
    private Dictionary<string, EquipItemData> LoadItemData(string documentName, string worksheetName, EquipItemData.EquipType type)
    {
        Dictionary<string, EquipItemData> materialDic = new Dictionary<string, EquipItemData>();

        // '열' 방향, 데이터상단에 Key명시 안되있음
        // 데이터 내용에서 0번째 인덱스즉 Key부분의 숫자 = Row 값 즉 시작 Col(set) + key 갯수는 Row(ofelement)이 될수밖에 없다.
        int setCol = 1;
        // Column A is read from A1 downward only to count the keys. For example, three keys give
        // items.Length 3 and ofelement 4, so rows 1 to 3 are read.
        CellRange keyRange = new CellRange(string.Format("A{0}", setCol), SA.GoogleDoc.RanageDirection.Collumn);
        string[] items = SA.GoogleDoc.API.GetArray<string>(documentName, keyRange, worksheetName);
        int ofelement = setCol + items.Length;

        for (int i = setCol; i < ofelement; i++)
        {
            // Each row is read across from its A cell, giving id, name and coin price in cells 0
            // to 2.
            CellRange range = new CellRange(string.Format("A{0}", i));
            string[] itemDatas = SA.GoogleDoc.API.GetArray<string>(documentName, range, worksheetName);

            // Reading stops at the first empty key; the rows read so far are kept.
            if (itemDatas[0] == string.Empty)
            {
                Debug.LogError(string.Format("DataManager - LoadItemData - Invalid Key Data - idx({0}) Type{1}", i, type));
                break;
            }

            EquipItemData data = new EquipItemData();
            data.Id = itemDatas[0];
            data.Name = itemDatas[1];
            // int.Parse throws on a price cell that is not an integer, which aborts the whole
            // load.
            data.PriceCoin = int.Parse(itemDatas[2]);
            data.Type = type;

            // Dictionary.Add throws if two rows share an id.
            materialDic.Add(data.Id, data);
        }

        return materialDic;
    }

    private EquipItemData GetEquipPointData(string id)
    {
        if (!_pointEquipItemDic.ContainsKey(id))
            return null;

        return _pointEquipItemDic[id];
    }
    
    private EquipItemData GetEquipKnotData(string id)
    {
        if (!_knotEquipItemDic.ContainsKey(id))
            return null;

        return _knotEquipItemDic[id];
    }

    public EquipItemData GetEquipItemData(EquipItemData.EquipType type, string id)
    {
        switch (type)
        {
            case EquipItemData.EquipType.POINT:
                return GetEquipPointData(id);
            case EquipItemData.EquipType.KNOT:
                return GetEquipKnotData(id);
            default:
                return null;
        }
    }

    public GameObject GetEquipItemPrefab(EquipItemData.EquipType type, string id)
    {
        // An EquipType outside the switch leaves the key empty.
        string key = string.Empty;

        switch (type)
        {
            case EquipItemData.EquipType.POINT:
                key = string.Format("EquipItem/Point/{0}", id);
                break;

            case EquipItemData.EquipType.KNOT:
                key = string.Format("EquipItem/Knot/{0}", id);
                break;
        }
        
        // Resources.Load returns null when there is no prefab at EquipItem/Point/{id} or
        // EquipItem/Knot/{id}.
        return Resources.Load<GameObject>(key);
    }

    public T GetCurrentEquipItemPrefab<T>() where T : BoardObjectBase
    {
        // This starting value is always replaced unless the method returns early. Only the Point
        // and Knot component types map to a category.
        EquipItemData.EquipType type = EquipItemData.EquipType.POINT;

        if(typeof(T) == typeof(BoardObject.Point))
        {
            type = EquipItemData.EquipType.POINT;
        }
        else if(typeof(T) == typeof(BoardObject.Knot))
        {
            type = EquipItemData.EquipType.KNOT;
        }
        else
        {
            return null;
        }

        // Uses the id the player currently has equipped in that category, so PlayerData must
        // already be loaded.
        return GetEquipItemPrefab(type, PlayerData.GetCurEquip(type)).GetComponent<T>();
    }

    public Texture2D GetCurrentKnotTexture()
    {
        // Knot textures sit under EquipItem/Knot/Texture and are named by the equipped knot id.
        return Resources.Load<Texture2D>(string.Format("EquipItem/Knot/Texture/{0}", PlayerData.GetCurEquip(EquipItemData.EquipType.KNOT)));
    }

    // 퍼즐 데이터 로드
    public void LoadPictureData()
    {
        _officialPictureDic = new Dictionary<string, PictureData>();

        string documentName = "NNS";
        string worksheetName = "PicturesData";

        int setCol = 1;
        // Keys are counted the same way as in LoadItemData. Each row then supplies id, puzzle type
        // name, name, width, height and grade in cells 0 to 5.
        CellRange keyRange = new CellRange(string.Format("A{0}", setCol), SA.GoogleDoc.RanageDirection.Collumn);
        string[] items = SA.GoogleDoc.API.GetArray<string>(documentName, keyRange, worksheetName);
        int ofelement = setCol + items.Length;

        for (int i = setCol; i < ofelement; i++)
        {
            CellRange range = new CellRange(string.Format("A{0}", i));
            string[] itemDatas = SA.GoogleDoc.API.GetArray<string>(documentName, range, worksheetName);

            // Reading stops at the first empty key. Later rows are skipped.
            if (itemDatas[0] == string.Empty)
            {
                Debug.LogError(string.Format("DataManager - LoadPictureData - Invalid Key Data - idx({0})", i));
                break;
            }

            var pd = new PictureData();
            pd.Id = itemDatas[0];
            // The cell must match a PuzzleType member name exactly, such as PUZ_8X8, or Enum.Parse
            // throws.
            pd.Type = (PictureData.PuzzleType)Enum.Parse(typeof(PictureData.PuzzleType), itemDatas[1]);
            pd.Name = itemDatas[2];
            pd.Width = int.Parse(itemDatas[3]);
            pd.Height = int.Parse(itemDatas[4]);
            pd.Grade = int.Parse(itemDatas[5]);
            // Rows from the sheet are tagged OFFICIAL, while SaveCustomPicture tags its pictures
            // USER_CUSTOM.
            pd.pictureType = PictureData.PictureType.OFFICIAL;

            _officialPictureDic.Add(pd.Id, pd);
        }

        // 커스텀 데이터 로드
        // 저장된 데이터 읽기
        if (ES3.KeyExists("CustomPictureData"))
        {
            _customPictureDic = ES3.Load<Dictionary<string, PictureData>>("CustomPictureData");
        }
        else
        {
            // Saving the empty dictionary on first run creates the key for later loads.
            _customPictureDic = new Dictionary<string, PictureData>();
            ES3.Save<Dictionary<string, PictureData>>("CustomPictureData", _customPictureDic);
        }
    }

    public Texture2D GetTexture(string id)
    {
        // SaveCustomPicture builds custom ids as 'C' plus digits. Such ids are read from their ES3
        // image file; all others come from Resources/Pictures.
        if(id.First() == 'C')
        {
            var tex = ES3.LoadImage(GetCustomPicturePath(id));
            tex.wrapMode = TextureWrapMode.Repeat;
            tex.filterMode = FilterMode.Point;
            return tex;
        }
        else
        {
            return Resources.Load<Texture2D>(string.Format("Pictures/{0}", id));
        }
    }

    public PictureData GetPictureData(string id)
    {
        if(id.First() == 'C')
        {
            // The indexer throws KeyNotFoundException for an unknown id instead of returning a
            // default.
            return _customPictureDic[id];
        }
        else
        {
            return _officialPictureDic[id];
        }
    }

    public string GetCustomPicturePath(string id)
    {
        // The image file name is the id plus .png, e.g. C0000003.png.
        return string.Format("{0}.png", id);
    }

    public PictureData SaveCustomPicture(Texture2D tex, PictureData.PuzzleType puzzleType)
    {
        int width = 0, height = 0;

        switch (puzzleType)
        {
            case PictureData.PuzzleType.PUZ_6X6:
                // Each side is cut down to a multiple of the grid size. For example, a 1000 x 750
                // texture with PUZ_8X8 becomes 1000 x 744.
                width = tex.width - tex.width % 6;
                height = tex.height - tex.height % 6;
                break;
            case PictureData.PuzzleType.PUZ_8X8:
                width = tex.width - tex.width % 8;
                height = tex.height - tex.height % 8;
                break;
            case PictureData.PuzzleType.PUZ_10X10:
                width = tex.width - tex.width % 10;
                height = tex.height - tex.height % 10;
                break;
            case PictureData.PuzzleType.PUZ_12X12:
            // PUZ_12X12 and any other value use a grid of 12.
            default:
                width = tex.width - tex.width % 12;
                height = tex.height - tex.height % 12;
                break;
        }

        var sourceTex = ColorUtil.ResizeTexture(tex, width, height);

        PictureData pd = new PictureData();
        // The id is the current custom count padded to seven digits, so with 12 pictures stored
        // the new one gets C0000012.
        pd.Id = string.Format("C{0}", _customPictureDic.Count.ToString("0000000"));
        pd.Name = pd.Id;
        pd.Width = sourceTex.width;
        pd.Height = sourceTex.height;
        pd.Type = puzzleType;
        pd.pictureType = PictureData.PictureType.USER_CUSTOM;

        // Add throws if that id is already in the dictionary.
        _customPictureDic.Add(pd.Id, pd);

        // json 저장
        ES3.Save<Dictionary<string, PictureData>>("CustomPictureData", _customPictureDic);
        // image 저장
        ES3.SaveImage(sourceTex, GetCustomPicturePath(pd.Id));

        // Charges coins and tickets, records ownership and saves PlayerData. The two ES3 writes
        // above save the picture list and the image.
        PlayerData.PurchaseCustomPicture(pd.Id);

        return pd;
    }

    public bool GetGatchaPicture(ref PictureData picture)
    {
        var availablePictures = _officialPictureDic.Keys.ToList();
        var hasPictures = PlayerData.HasPictures.Keys.ToList();

        // A player with no pictures always gets picture 00001, which must exist in the official
        // sheet.
        if(hasPictures.Count == 0)
        {
            picture = _officialPictureDic["00001"];
            return true;
        }

        if(!PlayerPrefs.HasKey("FirstGacha"))
        {
            // Sets a FirstGacha flag to 0 when it is missing. This method does not read it.
            PlayerPrefs.SetInt("FirstGacha", 0);
        }
        
        // Owned ids are removed from the candidates. Custom ids were never candidates, so removing
        // them changes nothing.
        for (int i = 0; i < hasPictures.Count; i++)
        {
            availablePictures.Remove(hasPictures[i]);
        }

        // Returns false, leaving picture unchanged, when every official picture is owned.
        if(availablePictures.Count == 0) return false;

        // The int overload of Random.Range excludes its upper bound, so every index from 0 to
        // Count-1 can be drawn.
        picture = _officialPictureDic[availablePictures[UnityEngine.Random.Range(0, availablePictures.Count)]];

        return true;
    }
}
