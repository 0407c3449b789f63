/*
 * Gives derived view models an IObjectIdentity, which is assigned a new ObjectIdentity at
 * construction through the notifying setter, alongside the network flag.
 */
using Dordaren.Npr.Common;

namespace Dordaren.Npr.Presentation
{
    public abstract class IdentityViewModel : NetworkAvailabilityViewModel
    {
        public IdentityViewModel()
        {
          Id = new ObjectIdentity();
        }

        private const string IdPropertyName = "Id";

        private IObjectIdentity m_Id;
        public IObjectIdentity Id
        {
          get
          {
            return m_Id;
          }
          set
          {
            m_Id = value;

            RaisePropertyChanged(IdPropertyName);
          }
        }
    }
}
