namespace Hypervisor.Core.Models
{
    public enum FileUploadStatus
    {
        /// <summary>
        /// Zero is Fail, so a default status counts as a failed upload.
        /// </summary>
        Fail = 0,
        Success,
        Uploading
    }
}
