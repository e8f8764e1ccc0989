/*
 * Keeps a TreesGraphicsChange snapshot and raises OnTreeTypeChanged on every Initialize, but on
 * Update only when the tree type or change mode differs from the stored snapshot.
 */
namespace RALVALOR.Core.Models.Graphics.Profiles.Trees
{
    public class TreesGraphics : GraphicsProfileEntry<TreesGraphicsData>
    {
        public TreesGraphicsChange TreesGraphicsChange; 
        
        public event TreeTypeChangedHandler OnTreeTypeChanged;

        public override void Initialize(TreesGraphicsData data)
        {
            TreesGraphicsChange = new TreesGraphicsChange(data);
            OnTreeTypeChanged?.Invoke(TreesGraphicsChange);
        }
        
        public override void Update(TreesGraphicsData data)
        {
            // Before any Initialize, the snapshot holds zero enum values, so data equal to those
            // defaults is skipped here.
            if (data.TreeType == TreesGraphicsChange.TreeType && data.ChangeMode == TreesGraphicsChange.ChangeMode)
            {
                return;
            }

            TreesGraphicsChange = new TreesGraphicsChange(data);
            
            OnTreeTypeChanged?.Invoke(TreesGraphicsChange);
        }
    }
}
