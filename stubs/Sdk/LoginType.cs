// Stand-in for the share SDK's LoginType: the login services.
namespace Ixberex
{
    public enum LoginType
    {
        Wechat,
    }
}
