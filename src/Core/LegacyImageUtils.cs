using System;
using UnityEngine;

using Belsavel.Core;
using Belsavel.Core.GameContext;

namespace Belsavel.Core
{
    public static class LegacyImageUtils
    {
        /**
         * common
         */
        public static string CrossPromoQuestThumbnailImageUrlWithFileName(string fileName) {
            var thumbnailPath = GameContextModel<Belsavel.Core.AppConstants.ISharedConstants, Belsavel.Core.AppConstants.SharedConstants>.Instance.CrossPromoQuestThumbnailImagePath;

            //File name already completed
            if (string.IsNullOrEmpty(thumbnailPath) || fileName.Contains(thumbnailPath)) {
                return fileName;
            }

            string contentCdnVersion;
            if (GameContextModel<GameContextMessage, GameContextCdn>.Instance.HasData()) {
                contentCdnVersion = GameContextModel<GameContextMessage, GameContextCdn>.Instance.ContentCdnVersion;
            } else {
                //this is a content CDN version before game context launch, it has to be 1.xx in anytime
                contentCdnVersion = "1";
            }
            return string.Format("{0}{1}?v={2}&x=1", thumbnailPath, fileName, contentCdnVersion);
        }
    }
}
