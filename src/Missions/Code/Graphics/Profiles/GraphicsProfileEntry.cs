namespace RALVALOR.Core.Models.Graphics.Profiles
{
    // this is the runtime data used to communicate any of the property changes in subscribed concrete classes
    public abstract class GraphicsProfileEntry<TData> : IGraphicsProfileEntry<TData>
    {
        public bool Active { get; set; }
        public abstract void Initialize(TData data);
        public abstract void Update(TData data);
    }
}
