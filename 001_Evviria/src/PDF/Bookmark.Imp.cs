using System;

namespace Evviria.PDF
{
    public sealed partial class Bookmark
    {
        // A bookmark object for an engine bookmark, with its title, colour and style.
        private static unsafe Bookmark Create(_FSPDF_BOOKMARK* bookmark)
        {
            if (null == bookmark)
            {
                return null;
            }

            Bookmark result = new Bookmark();
            result.pointer = (Int64)bookmark;
            _FSPDF_BOOKMARKDATA_ data;
            Module1.FSCRT_BStr_Init(&data.title);
            if (0 == Module1.FSPDF_BookmarkEX_GetData(bookmark, &data))
            {
                result.Title = Module1.Util_Transform2String(data.title);
                result.Color = data.color;
                result.Status = data.style;
                Module1.FSPDF_BookmarkData_Clear(&data);
            }

            return result;
        }

        public unsafe Bookmark GetFirstChild()
        {
            _FSPDF_BOOKMARK* child = null;
            int ret = Module1.FSPDF_BookmarkEX_GetFirstChild((_FSPDF_BOOKMARK*)pointer, &child);
            Module1.Util_SetErrorCodeFromGSDK(ret);
            return (0 == ret) ? Create(child) : null;
        }

        public unsafe Bookmark GetNextSibling()
        {
            _FSPDF_BOOKMARK* next = null;
            int ret = Module1.FSPDF_BookmarkEX_GetNextSibling((_FSPDF_BOOKMARK*)pointer, &next);
            Module1.Util_SetErrorCodeFromGSDK(ret);
            return (0 == ret) ? Create(next) : null;
        }

        /// <summary>The bookmark's destination, or null when it has none (its target is then in its actions).</summary>
        public unsafe Destination GetDestination()
        {
            _FSPDF_DESTDATA dest;
            int ret = Module1.FSPDF_BookmarkEX_GetDest((_FSPDF_BOOKMARK*)pointer, &dest);
            Module1.Util_SetErrorCodeFromGSDK(ret);
            return (0 == ret) ? Module1.transformDestination2UWP(dest) : null;
        }

        public unsafe int CountActions()
        {
            int count = 0;
            Module1.Util_SetErrorCodeFromGSDK(Module1.FSPDF_BookmarkEX_CountActions((_FSPDF_BOOKMARK*)pointer, &count));
            return count;
        }

        public unsafe Action GetAction(int index)
        {
            _FSPDF_ACTIONDATA actionData;
            Module1.FSPDF_ActionData_Init(&actionData);
            int ret = Module1.FSPDF_BookmarkEX_GetAction((_FSPDF_BOOKMARK*)pointer, index, &actionData);
            Action action = (0 == ret) ? Module1.Util_Transform2Action(&actionData) : null;
            Module1.FSPDF_ActionData_Clear(&actionData);
            Module1.Util_SetErrorCodeFromGSDK(ret);
            return action;
        }
    }
}
