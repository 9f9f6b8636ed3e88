/*
 * Three enums: six language codes numbered 0 to 5 with kr first, two sections, and four variable
 * kinds.
 */
namespace SA.GoogleDoc
{
    public enum LangCode
    {
        kr,
        en,
        cn,
        jp,
        es,
        fr
    }
    public enum LangSection
    {
        Localization,
        PicturesData
    }

    public enum VariableType
    {
        Int,
        Long,
        Float,
        String
    }
}
