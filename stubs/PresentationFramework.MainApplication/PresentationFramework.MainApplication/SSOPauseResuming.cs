// Stand-in for the frame application type PresentationFramework.MainApplication.SSOPauseResuming: the one switch board of the frame by which a DTM asks the frame's background device polling to pause while it uploads (EvUpPause) or downloads (EvDownPause); the frame reads the flags and clears them when it resumes.
namespace PresentationFramework.MainApplication
{
    public class SSOPauseResuming
    {
        private static readonly SSOPauseResuming _Instance = new SSOPauseResuming();

        private SSOPauseResuming()
        {
        }

        public static SSOPauseResuming GetInstance()
        {
            return _Instance;
        }

        public bool EvUpPause { get; set; }

        public bool EvDownPause { get; set; }
    }
}
