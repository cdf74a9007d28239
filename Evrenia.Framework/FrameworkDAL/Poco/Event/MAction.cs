using System;

namespace Evrenia.FrameworkDAL.Poco.Event
{
    /// <summary>
    /// An action set up for an event type: the mail (template, recipients) sent when the event
    /// happens.
    /// </summary>
    [Serializable]
    public class MAction
    {
        #region Fields
        private int id;
        private EventType eventtype;
        private Template template;
        private string to;
        private string mailcc;
        private string mailbcc;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual EventType EventType { get { return eventtype; } set { eventtype = value; } }
        public virtual Template Template { get { return template; } set { template = value; } }
        /// <summary>Recipients, separated by semicolons (as CC and BCC).</summary>
        public virtual string To { get { return to; } set { to = value; } }
        public virtual string MailCC { get { return mailcc; } set { mailcc = value; } }
        public virtual string MailBCC { get { return mailbcc; } set { mailbcc = value; } }
        #endregion
    }

    /// <summary>
    /// An event type: the id events are logged and triggered under.
    /// </summary>
    [Serializable]
    public class EventType
    {
        #region Fields
        private int id;
        private string name;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        #endregion
    }

    /// <summary>
    /// A mail template: subject and body text.
    /// </summary>
    [Serializable]
    public class Template
    {
        #region Fields
        private int id;
        private string subject;
        private string body;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Subject { get { return subject; } set { subject = value; } }
        public virtual string Body { get { return body; } set { body = value; } }
        #endregion
    }
}
