namespace ApiService.DTO.Enums
{
    public enum DisplayGroupDisplayStyle
    {
        /// <summary>
        /// NotSet is zero and means no display style chosen.
        /// </summary>
        NotSet,
        NarrowTilesWithPicMultipleRows,
        NarrowTilesWithPicSingleRow,
        TagsSingleRow,
        TagsMultipleRows,
        ListNoPic,
        RadioButtonsList,
        /// <summary>
        /// Single-choice styles: one product selected at a time.
        /// </summary>
        Grid,
        CardSelect
    }
}
