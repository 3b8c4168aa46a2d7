namespace ixreRioproduct
{
    /// <summary>
    /// Uninstall status of a product, shown on the summary page by ItemStatusToStringConv and
    /// ItemStatusToBrushConv.
    /// </summary>
    public enum ProductStatus
    {
        Ready,
        inProgress,
        Successful,
        SuccessfulReboot,
        Cancelled,
        Failed
    }
}
