namespace Evrenia.FrameworkDAL.CustomCode.GenericClass.UnitOfWork
{
    /// <summary>
    /// Work that is committed or rolled back as one; the generic lazy-loading DAL is one.
    /// </summary>
    public interface IUnitOfWork
    {
        void Commit();
        void Rollback();
    }
}
