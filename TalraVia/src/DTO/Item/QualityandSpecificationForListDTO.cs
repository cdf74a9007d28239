namespace TalraVia.DTO.Item
{
    /// <summary>
    /// Which item parameters the quality and specification data sheet lists (TITEMPARAMETER.TYPE).
    /// </summary>
    public enum QualityandSpecificationForListDTO
    {
        QualitySpecification = 0,
        ItemDetailSpecification = 1
    }
}
