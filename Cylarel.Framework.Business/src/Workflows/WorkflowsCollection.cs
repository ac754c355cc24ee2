namespace Cylarel.Framework.Business.Workflows
{
    using System.Collections.ObjectModel;

    /// <summary>
    ///   The workflows collection class.
    /// </summary>
    public class WorkflowsCollection : Collection<Workflow>
    {
        // Public Methods

        #region Methods

        /// <summary>
        ///   Adds the specified item to the collection.
        /// </summary>
        /// <param name="item"> The item to add. </param>
        /// <param name="name"> The name of the workflow. </param>
        public void Add(Workflow item, string name)
        {
            item.Name = name;

            Add(item);
        }

        /// <summary>
        ///   Finds the workflow with the specified name.
        /// </summary>
        /// <param name="name"> The name. </param>
        /// <returns> The <see cref="Workflow" /> with the specified name if found; Otherwise <see langword="null" />. </returns>
        public Workflow Find(string name)
        {
            foreach (Workflow loopWorkflow in this)
            {
                if (loopWorkflow.Name == name)
                {
                    return loopWorkflow;
                }
            }

            return null;
        }

        #endregion
    }
}
