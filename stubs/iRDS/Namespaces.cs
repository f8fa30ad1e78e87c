// Stand-in for the iRDS namespaces that scripts import but take nothing from (iRDSMain,
// iRDSCommon): each needs one type to exist.
namespace iRDSMain
{
    public static class Namespace
    {
    }
}

namespace iRDSCommon
{
    public static class Namespace
    {
    }
}
