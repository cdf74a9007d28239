using System;

namespace Evrenia.FrameworkDAL.DTO.Comment
{
    /// <summary>
    /// A comment written on a record: the record is CommentObjectTypeId (its entity) and
    /// CommentObjectId; ParentCommentId is the comment it answers.
    /// </summary>
    [Serializable]
    public class CommentDTO
    {
        public int CommentId { get; set; }
        public int UserId { get; set; }
        public DateTime CommentTimeStamp { get; set; }
        public byte CommentCommentStatuss { get; set; }
        public byte CommentAccessType { get; set; }
        public int PrivateUserGroupId { get; set; }
        public int CommentObjectTypeId { get; set; }
        public int CommentObjectId { get; set; }
        public string CommentCommentText { get; set; }
        public byte CommentSecurityLevel { get; set; }
        public int ParentCommentId { get; set; }
        public int CommentVersion { get; set; }
        public int CommentCreatedById { get; set; }
        public int CommentModifiedById { get; set; }
    }
}
