namespace DocDrive_Windows.Database
{
    /// <summary>
    /// Interface define ID for object of database.
    /// </summary>
    public interface BaseEntity
    {
        /// <summary>
        /// Identification of object.
        /// </summary>
        int ID { get; set; }
    }
}
