namespace RALVALOR.Core.BehaviourTree.NodeBuilding
{
    /// <summary> Ids of a tree's running nodes, named by how urgent the step is. Each must be used once a tree. </summary>
    public static class Priority
    {
        /// <summary>
        /// Values run from 0 to 4 and stay well under 1000, which keeps SubTreeId * 1000 + id
        /// unique for each sub tree.
        /// </summary>
        public const int Lowest = 0;
        public const int Low = 1;
        public const int Medium = 2;
        public const int High = 3;
        public const int Highest = 4;
    }
}
