using System;

namespace Evrenia.FrameworkDAL.DTO.Comment
{
    /// <summary>
    /// A comment written on a record.
    /// </summary>
    [Serializable]
    public class CommentDTO
    {
    }
}
