namespace Hypervisor.Core.Models
{
    public enum FileUploadStatus
    {
        /// <summary>
        /// Zero is Failed, so a default status counts as a failed upload.
        /// </summary>
        Failed = 0,
        Success,
        Uploading
    }
}
