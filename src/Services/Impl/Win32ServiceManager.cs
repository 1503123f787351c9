using BogheCore.Services;

namespace BogheApp.Services.Impl
{
    /// <summary>
    /// Holds the program's one instance of each service.
    /// </summary>
    public class Win32ServiceManager
    {
        public static Win32ServiceManager SharedManager { get; } = new Win32ServiceManager();

        public IContactService ContactService { get; } = new ContactService();

        public ISipService SipService { get; } = new SipService();

        public ISoundService SoundService { get; } = new SoundService();
    }
}
