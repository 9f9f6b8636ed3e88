/*
 * Describes one official or custom puzzle picture and works out its layout. The puzzle type sets
 * the grid size. The pixel width and height divided by that size give the piece columns and rows,
 * which are used to check completed pieces. Because this is a struct, it is copied on assignment,
 * so changing a value returned by DataManager does not change the stored entry.
 */
using UnityEngine;

[System.Serializable]
public struct PictureData
{
    // Common
    public string Id;
    public string Name;
    public PuzzleType Type;
    public PictureType pictureType;
    public int Width;
    public int Height;
    public int Grade;

    public int GetColCnt()
    {
        switch (Type)
        {
            case PuzzleType.PUZ_6X6:
                // Integer division, e.g. Width 744 with PUZ_8X8 gives 93 columns.
                return Width / 6;
            case PuzzleType.PUZ_8X8:
                return Width / 8;
            case PuzzleType.PUZ_10X10:
                return Width / 10;
            case PuzzleType.PUZ_12X12:
                return Width / 12;

            default:
                // An unknown type gives 0 columns and 0 rows, so IsValidPiece rejects every piece.
                return 0;
        }
    }

    public int GetRowCnt()
    {
        switch (Type)
        {
            case PuzzleType.PUZ_6X6:
                return Height / 6;
            case PuzzleType.PUZ_8X8:
                return Height / 8;
            case PuzzleType.PUZ_10X10:
                return Height / 10;
            case PuzzleType.PUZ_12X12:
                return Height / 12;

            default:
                return 0;
        }
    }

    public Vector2 GetBoardSize()
    {
        // The board size depends only on the type, e.g. PUZ_10X10 gives (10, 10), whatever the
        // picture's pixel size.
        return new Vector2(GetBoardCol(Type), GetBoardRow(Type));
    }

    public static int GetBoardCol(PuzzleType type)
    {
        switch (type)
        {
            case PuzzleType.PUZ_6X6:
                return 6;
            case PuzzleType.PUZ_8X8:
                return 8;
            case PuzzleType.PUZ_10X10:
                return 10;
            case PuzzleType.PUZ_12X12:
                return 12;
            default:
                return 0;
        }
    }

    public static int GetBoardRow(PuzzleType type)
    {
        switch (type)
        {
            case PuzzleType.PUZ_6X6:
                return 6;
            case PuzzleType.PUZ_8X8:
                return 8;
            case PuzzleType.PUZ_10X10:
                return 10;
            case PuzzleType.PUZ_12X12:
                return 12;
            default:
                return 0;
        }
    }

    public bool IsValidPiece(GridPoint piece)
    {
        // A piece is valid only when 0 <= row < GetRowCnt() and 0 <= col < GetColCnt().
        if (piece.row < 0 ||
            piece.row >= GetRowCnt() ||
            piece.col < 0 ||
            piece.col >= GetColCnt())
        {
            return false;
        }

        return true;
    }

    public enum PictureType
    {
        OFFICIAL,
        USER_CUSTOM,
    }

    public enum PuzzleType
    {
        PUZ_6X6,
        PUZ_8X8,
        PUZ_10X10,
        PUZ_12X12,
    }
}
