// Stand-in for the app store, which is not here: a purchase by sku is answered through its callback,
// unpaid unless a test's own call has set AnswersPaid. It prints each purchase.
using System;

namespace Store
{
    public static class AppStore
    {
        /// <summary>
        /// Set by tests only: every purchase is then answered paid.
        /// </summary>
        public static bool AnswersPaid;

        public static void Buy(string sku, Action<bool> onAnswer)
        {
            Console.WriteLine("AppStore.Buy(" + sku + "): " + (AnswersPaid ? "paid" : "unpaid"));
            onAnswer(AnswersPaid);
        }
    }
}
