/*
 * Enumerates three font size choices, whose values are 8, 11 and 14.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.DEPOAuthor.ViewModel
{
    public enum FontSizeType
    {
        small = 8,
        medium = 11,
        large = 14
    }
}
