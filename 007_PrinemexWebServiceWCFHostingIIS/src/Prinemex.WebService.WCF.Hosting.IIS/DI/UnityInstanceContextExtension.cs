using System;
using Unity;
using System.ServiceModel;


namespace Prinemex.WebService.WCF.Hosting.IIS.DI
{
    /// <summary>
    /// This InstanceContext extension is responsible for creating a child
    /// container of the one passed in to the UnityInstanceProvider at
    /// service host creation.
    /// </summary>
    public class UnityInstanceContextExtension : IExtension<InstanceContext>, IDisposable
    {
        /// <summary>
        /// Created lazily by GetChildContainer and owned by this extension, which also disposes it.
        /// </summary>
        private IUnityContainer _childContainer;

        /// <summary>
        /// Gets the container.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <returns></returns>
        public IUnityContainer GetChildContainer(IUnityContainer container)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            // The first call creates the child. Later calls return that same child, even when a
            // different container is passed.
            return _childContainer ?? (_childContainer = container.CreateChildContainer());
        }

        /// <summary>
        /// Disposes the child container.
        /// </summary>
        public void DisposeOfChildContainer()
        {
            if (_childContainer != null)
            {
                _childContainer.Dispose();
                // Setting it to null makes repeated disposal harmless and lets the next
                // GetChildContainer create a new child.
                _childContainer = null;
            }
        }

        #region IExtension<InstanceContext> Members

        /// <summary>
        /// Not used; implemented for completeness
        /// </summary>
        /// <param name="owner"></param>
        public void Attach(InstanceContext owner) { }

        /// <summary>
        /// Not used; implemented for completeness
        /// </summary>
        /// <param name="owner"></param>
        public void Detach(InstanceContext owner) { }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes the child container.
        /// </summary>
        public void Dispose()
        {
            // Same as DisposeOfChildContainer, so it can be called more than once.
            DisposeOfChildContainer();
        }

        #endregion
    }
}
