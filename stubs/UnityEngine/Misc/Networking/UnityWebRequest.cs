// Stand-in for UnityEngine.Networking.UnityWebRequest: scripts import the namespace and send nothing;
// a request made here never reaches the network and ends with a connection error.
namespace UnityEngine.Networking
{
    public class UnityWebRequest : System.IDisposable
    {
        public UnityWebRequest(string url) { this.url = url; }

        public string url { get; set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get { return error != null; } }
        public string error { get; private set; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri); }

        // Completes at once, failing: the stand-in has no network.
        public AsyncOperation SendWebRequest()
        {
            isDone = true;
            error = "Cannot connect to destination host";
            AsyncOperation operation = new AsyncOperation();
            operation.Complete();
            return operation;
        }

        public void Dispose() { }
    }
}
