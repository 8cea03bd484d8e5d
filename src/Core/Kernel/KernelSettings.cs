namespace zaltanix.kernel
{
    public class KernelSettings
    {
    }
}
