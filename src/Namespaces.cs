// Namespaces that files import and use nothing from: declared here, empty.

namespace DungeonsTools
{
}

namespace MessageObj
{
}

namespace pvz_draneRa
{
}

namespace pvz_net_message
{
}

namespace vp_dll_namespace
{
}

namespace Task.Config
{
}
