/*
 * Describes where a comment load comes from and how it is adjusted. commentMediaType selects which
 * source field counts: commentUrl, realiveHistory, or the local file path and type. Alongside any
 * source go a list of comment shifts, the count to load, and an optional posting range. clone
 * copies only the source fields for the current media type, copies each shift entry and the range
 * through their own clone methods, and leaves other fields at their defaults.
 */
using System;
using System.Collections.Generic;
using DalvoDex.player.utils;

namespace DalvoDex.player.data
{
    /// <summary>
    /// コメントをＵＲＬ情報
    /// </summary>
    public class CommentUrlInfo
    {
        /// <summary>
        /// コメントのＵＲＬ
        /// </summary>
        public string commentUrl { get; set; }


        /// <summary>
        /// コメントシフト
        /// </summary>
        public List<CommentShiftInfo> commentShiftList { get; private set; }

        /// <summary>
        /// 読み込みコメント数
        /// </summary>
        public int commentCount { get; set; }

        /// <summary>
        /// コメント投稿範囲指定フラグ
        /// </summary>
        public Boolean isPostCommentRange { get; set; }

        /// <summary>
        /// コメント投稿範囲
        /// </summary>
        public PostCommentRange postCommentRange { get; set; }

        /// <summary>
        /// コメントメディア種別
        /// </summary>
        public CommentMediaType commentMediaType { get; set; }

        /// <summary>
        /// リアルライブ　ヒストリー情報
        /// </summary>
        public overlay.data.RealiveHistory realiveHistory { get; set; }

        /// <summary>
        /// コメントファイルパス
        /// </summary>
        public string commentFilePath { get; set; }

        /// <summary>
        /// コメントファイル種別
        /// </summary>
        public CommentFileType commentFileType { get; set; }

        /// <summary>
        /// After construction the shift list and posting range are never null, and a new instance
        /// defaults to the commentUrl source.
        /// </summary>
        public CommentUrlInfo()
        {
            this.commentShiftList = new List<CommentShiftInfo>();
            postCommentRange = new PostCommentRange();
            this.commentMediaType = CommentMediaType.commentUrl;
        }

        /// <summary>
        /// The copy gets a new shift list filled with cloned entries, and the history is copied
        /// through its own clone method, so editing the copy's list does not alter this object's
        /// list.
        /// </summary>
        public CommentUrlInfo clone()
        {
            CommentUrlInfo tmpInfo = new CommentUrlInfo();

            tmpInfo.commentMediaType = this.commentMediaType;
            // Only the fields for the current media type are copied. For example, a copy of a
            // commentUrl instance has a null commentFilePath even if the original had one.
            if (this.commentMediaType == CommentMediaType.commentUrl)
            {
                tmpInfo.commentUrl = this.commentUrl;
            }
            else if (this.commentMediaType == CommentMediaType.realiveHistory)
            {
                tmpInfo.realiveHistory = this.realiveHistory.clone();
            }
            else if (this.commentMediaType == CommentMediaType.localFile)
            {
                tmpInfo.commentFileType = this.commentFileType;
                tmpInfo.commentFilePath = this.commentFilePath;
            }

            tmpInfo.commentCount = this.commentCount;

            foreach (CommentShiftInfo csi in this.commentShiftList)
            {
                CommentShiftInfo tmpcsi = csi.clone();
                tmpInfo.commentShiftList.Add(tmpcsi);
            }

            tmpInfo.isPostCommentRange = this.isPostCommentRange;
            // When the range flag is off, the copy keeps the default range from its own
            // constructor instead of this one's values.
            if (this.isPostCommentRange)
            {
                tmpInfo.postCommentRange = postCommentRange.clone();
            }

            return tmpInfo;
        }
    }

    /// <summary>
    /// コメントシフト情報
    /// </summary>
    public class CommentShiftInfo
    {
        /// <summary>
        /// 移動先アイテム
        /// </summary>
        public int targetPosition { get; set; }

        /// <summary>
        /// シフト時間（秒）
        /// </summary>
        public int shift { get; set; }

        /// <summary>
        /// 視聴時間(秒)
        /// </summary>
        public int viewPos { get; set; }

        /// <summary>
        /// シフトモード
        /// </summary>
        public CommentShiftMode mode { get; set; }

        /// <summary>
        /// Copies all four properties into a new instance.
        /// </summary>
        public CommentShiftInfo clone()
        {
            CommentShiftInfo tmpInfo = new CommentShiftInfo();

            tmpInfo.mode = this.mode;
            tmpInfo.shift = this.shift;
            tmpInfo.targetPosition = this.targetPosition;
            tmpInfo.viewPos = this.viewPos;

            return tmpInfo;
        }
    }

    /// <summary>
    /// コメント作成情報
    /// </summary>
    public class PostCommentRange
    {
        /// <summary>
        /// コメント作成可能　視聴開始地点（秒）
        /// </summary>
        public int startTime { get; set; }

        /// <summary>
        /// 視聴時間（秒）
        /// </summary>
        public int endTime { get; set; }

        /// <summary>
        /// Copies both times into a new range that is independent of the original.
        /// </summary>
        public PostCommentRange clone()
        {
            PostCommentRange tmpInfo = new PostCommentRange();

            tmpInfo.startTime = this.startTime;
            tmpInfo.endTime = this.endTime;

            return tmpInfo;
        }

    }
}
