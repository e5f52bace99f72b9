namespace Ralbevel.Mvvm
{
    /// <summary>
    /// Interface for the Locator, for the ViewModel to be reachable through the View layer
    /// on an anonymous level.
    /// </summary>
    public interface ILocator
    {
        void Register(string name, object viewModel);

        void Reset();

        object GetInstance(string name);

        object this[string name] { get; }
    }
}
