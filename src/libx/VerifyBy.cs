namespace libx
{
    // 校验类型
    public enum VerifyBy
    {
        /// <summary>
        /// Size only compares lengths; CRC also checks content.
        /// </summary>
        Size,    // 通过size来校验
        CRC,     // 通过CRC32来校验
    }
}
