namespace DocDrive_Windows.DocConfig
{
    /// <summary>
    /// Shelf kinds the code names. Each is the user shelf (shelf_type 4, ShelfInfo.USER_SHELF_TYPE),
    /// whose docs are {key, source_shelf_id} entries; the shared shelves are type 1.
    /// </summary>
    public enum ShelfType
    {
        NormalShelfCustom = 4,
        Search = NormalShelfCustom,
        eTextBookshelf = NormalShelfCustom
    }
}
