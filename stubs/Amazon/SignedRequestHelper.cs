// Stand-in for Amazon's SignedRequestHelper (Product Advertising API request signing), which is
// outside code that can't be had here. Written from AmazonLib's calls: it signs a request the way
// the API asks (sorted, RFC 3986-encoded query, HMAC-SHA256 over "GET\nhost\n/onca/xml\nquery").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Quarivex.lib.amazon
{
    public class SignedRequestHelper
    {
        private readonly string accessKeyId;
        private readonly string destination;
        private readonly HMAC signer;

        public SignedRequestHelper(string accessKeyId, string secretKey, string destination)
        {
            this.accessKeyId = accessKeyId;
            this.destination = destination.ToLowerInvariant();
            this.signer = new HMACSHA256(Encoding.UTF8.GetBytes(secretKey));
        }

        public string Sign(IDictionary<string, string> request)
        {
            SortedDictionary<string, string> sorted = new SortedDictionary<string, string>(request, StringComparer.Ordinal);
            sorted["AWSAccessKeyId"] = accessKeyId;
            sorted["Timestamp"] = DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'");
            string query = string.Join("&", sorted.Select(p => encode(p.Key) + "=" + encode(p.Value)));
            string toSign = "GET\n" + destination + "\n/onca/xml\n" + query;
            string signature = Convert.ToBase64String(signer.ComputeHash(Encoding.UTF8.GetBytes(toSign)));
            return "http://" + destination + "/onca/xml?" + query + "&Signature=" + encode(signature);
        }

        private static string encode(string value)
        {
            return Uri.EscapeDataString(value ?? "");
        }
    }
}
