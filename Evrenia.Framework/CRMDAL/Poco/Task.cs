/*
 * Holds a task's id and name in two private fields behind virtual get/set properties, with no
 * checks; being serializable, the whole object can be serialized.
 */
using System;

namespace Evrenia.CRMDAL.Poco
{
    /// <summary>
    /// A task assigned to a person.
    /// </summary>
    [Serializable]
    public class Task
    {
        #region "Class Variables"

        private int id;
        private string taskname;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string TaskName { get { return taskname; } set { this.taskname = value; } }

        #endregion
    }
}
