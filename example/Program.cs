using System;
using System.IO;
using Com.Sorting.Repository;

namespace Com.Sorting.Example
{
    /// <summary>
    /// Stores the batches of the JSON file named on the command line, then prints the result and
    /// this line's batch ids.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            var repo = new DownRepo();
            Console.WriteLine(repo.AddBatch(File.ReadAllText(args[0])));
            foreach (var id in repo.GetSortBatchIds())
            {
                Console.WriteLine(id);
            }
        }
    }
}
