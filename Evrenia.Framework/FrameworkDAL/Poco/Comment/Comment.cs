/*
 * Holds one comment on a record, with its author, time, status, access and security settings.
 * ObjectType names the kind of record and ObjectId names the record. ParentComment points at the
 * comment it answers, so replies form a tree that is walked upward. User, CreatedBy and ModifiedBy
 * are three separate User references, and nothing here keeps them in step.
 */
using System;

namespace Evrenia.FrameworkDAL.Poco.Comment
{
    /// <summary>
    /// A comment written on a record (ObjectType and ObjectId), by User, answering ParentComment.
    /// </summary>
    [Serializable]
    public class Comment
    {
        #region Fields
        private int id;
        private User.User user;
        private DateTime timeStamp;
        private byte commentStatuss;
        private byte accessType;
        /// <summary>
        /// A plain id, unlike the User references.
        /// </summary>
        private int privateUserGroupId;
        private Entity.Entity objectType;
        private int objectId;
        private string commentText;
        private byte securityLevel;
        /// <summary>
        /// Null for a top-level comment; following this chain upward leads to the comment that
        /// opened the thread.
        /// </summary>
        private Comment parentComment;
        /// <summary>
        /// An int with no logic here to raise it on change.
        /// </summary>
        private int version;
        private User.User createdBy;
        private User.User modifiedBy;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual User.User User { get { return user; } set { user = value; } }
        public virtual DateTime TimeStamp { get { return timeStamp; } set { timeStamp = value; } }
        public virtual byte CommentStatuss { get { return commentStatuss; } set { commentStatuss = value; } }
        public virtual byte AccessType { get { return accessType; } set { accessType = value; } }
        public virtual int PrivateUserGroupId { get { return privateUserGroupId; } set { privateUserGroupId = value; } }
        public virtual Entity.Entity ObjectType { get { return objectType; } set { objectType = value; } }
        public virtual int ObjectId { get { return objectId; } set { objectId = value; } }
        public virtual string CommentText { get { return commentText; } set { commentText = value; } }
        public virtual byte SecurityLevel { get { return securityLevel; } set { securityLevel = value; } }
        public virtual Comment ParentComment { get { return parentComment; } set { parentComment = value; } }
        public virtual int Version { get { return version; } set { version = value; } }
        public virtual User.User CreatedBy { get { return createdBy; } set { createdBy = value; } }
        public virtual User.User ModifiedBy { get { return modifiedBy; } set { modifiedBy = value; } }
        #endregion
    }
}
