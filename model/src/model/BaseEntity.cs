using System;
using backend.ViewModel;

namespace model
{
    /// <summary>
    /// Base entity class to store the common information, such as ID, CreatedDateTime
    /// </summary>
    public class BaseEntity: BaseViewModel
    {
        /// <summary>
        /// the creation date 
        /// </summary>
        private DateTime createDateTime;

        /// <summary>
        ///Gets or sets the CreateDateTime. 
        /// </summary>
        /// <value> the CreateDateTime which stand where the data is created</value>
        public DateTime CreateDateTime
        {
            // Creation timestamp shared by derived entities. It does not raise change
            // notification.
            get { return this.createDateTime; }
            set { this.createDateTime = value; }
        }

        private int? dataFrames;

        /// <summary>
        /// Gets or sets the data frames.
        /// </summary>
        /// <value>The data frames.</value>
        public int? DataFrames
        {
            // Null means no frame count has been recorded.
            get { return dataFrames; }
            set { dataFrames = value; }
        }
    }
}
