namespace zaltanix.corebase
{
    public interface IGameStaticModel
    {
    }
}
