// Stand-in for the handheld's phone radio (GPRS), switched on by the web service proxy
// (WebReference/Reference.cs) when GPRS is enabled. This machine's network is always up,
// so switching on does nothing.
namespace Tundra
{
    public class PhoneRadio
    {
        public void SwitchOn()
        {
        }
    }
}
