using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// An image shown from a web address. Nothing is downloaded: it keeps the address.
    /// </summary>
    public class NetImageView : MonoBehaviour
    {
        public string imageUrl { get; set; }
    }
}
