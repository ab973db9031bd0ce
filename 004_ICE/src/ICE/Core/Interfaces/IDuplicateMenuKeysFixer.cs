namespace Ice.Core.Interfaces
{
    /// <summary>
    /// Represents the program that fixes duplicate menu keys issue occurring on Prilarex 9 client;
    /// </summary>
    public interface IDuplicateMenuKeysFixer
    {
        /// <summary>
        /// attempt to fix the duplicate menu keys issue
        /// </summary>
        void AttemptToCorrectDuplicateKeys();
    }
}
