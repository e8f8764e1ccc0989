/*
 * Build environments. The editor-free enum reuses the other three values, so casting between the
 * enums keeps the meaning; Beta, for example, is 2 in both.
 */
namespace RALVALOR.Core
{
    public enum GameEnvironment
    {
        Editor,
        Development,
        Beta,
        Production
    }

    public enum GameEnvironmentWithoutEditor
    {
        Development = GameEnvironment.Development,
        Beta = GameEnvironment.Beta,
        Production = GameEnvironment.Production
    }
}
