namespace AlnoRexWMS.Functions
{
    /// <summary>
    /// JSON body of a save call: {"dataSet": value}, the key the service reads (as the other
    /// Save* calls send it with new { dataSet = data }).
    /// </summary>
    public class SendBody<T>
    {
        public T dataSet { get; set; }

        public SendBody(T dataSet)
        {
            this.dataSet = dataSet;
        }
    }
}
