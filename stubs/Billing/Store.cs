// Stand-in for the app store's billing service (IAP's purchases): nothing is sold here. Every
// purchase answers unpaid; only a test's own call to AnswerPaid makes it answer paid.
using System;

namespace Billing
{
    public static class Store
    {
        static bool paid;

        public static void AnswerPaid(bool value) => paid = value;

        public static bool Buy(string productId)
        {
            Console.WriteLine("store: " + productId + (paid ? " paid" : " unpaid"));
            return paid;
        }
    }
}
