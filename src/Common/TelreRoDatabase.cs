namespace TelreRo.Common.DAL
{
    /// <summary>
    /// The application's database connection; the caller sets it before any entity is created.
    /// </summary>
    public class TelreRoDatabase
    {
        public static string ConnectionString { get; set; }
    }
}
