/*
 * Minimal record of an ID, a Description and a Number1, all strings.
 */
namespace AlnoRexUser.Entities
{
    public class Model 
    {
        public string ID { get; set; }


        public string Description { get; set; }
		
		public string Number1 { get; set; }
	}
}
