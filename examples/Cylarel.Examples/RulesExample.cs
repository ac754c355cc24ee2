/*
 * Builds an order workflow with a child stock workflow, attaches handlers that print each stage
 * and add three precondition rules, and starts it twice.
 */
namespace Cylarel.Examples
{
    using System;
    using Cylarel.Framework.Business.Rules;
    using Cylarel.Framework.Business.Workflows;

    /// <summary>
    ///   Part 004: a code workflow with a child and a few rules, run once with passing rules and once with failing ones.
    /// </summary>
    public static class RulesExample
    {
        public static void Run(string[] args)
        {
            // The handlers capture these locals rather than their values, so the reassignments
            // before the second Start change the values the precondition rules are built with.
            int quantity = 3;
            string customer = "alice";
            CodeWorkflow order = new CodeWorkflow();
            CodeWorkflow stock = new CodeWorkflow();
            order.ChildWorkflows.Add(stock, "stock");

            order.InitializePreconditionRules += (s, e) =>
            {
                Console.WriteLine("order: pre-condition rules");
                // The rules are created each time the handler runs, so they take quantity and
                // customer as they are at that Start.
                order.PreconditionRules.Add(new IsGreaterThanRule<int>(quantity, 0, "The quantity must be positive."));
                order.PreconditionRules.Add(new IsLessThanOrEqualToRule<int>(quantity, 10, "At most 10 items can be ordered."));
                order.PreconditionRules.Add(new IsNotNullRule<string>(customer, "A customer is required."));
            };
            order.InitializePreprocessRules += (s, e) => Console.WriteLine("order: pre-process rules");
            stock.ExecuteCode += (s, e) => Console.WriteLine("stock: code runs (child)");
            order.ExecuteCode += (s, e) => Console.WriteLine("order: code runs");
            order.InitializePostProcessRules += (s, e) => Console.WriteLine("order: post-process rules");
            order.InitializePostConditionRules += (s, e) => Console.WriteLine("order: post-condition rules");
            order.Processed += (s, e) => Console.WriteLine("order: processed");

            Console.WriteLine("Start with quantity " + quantity);
            order.Start();

            quantity = -1;
            customer = null;
            Console.WriteLine();
            Console.WriteLine("Start with quantity " + quantity + " and no customer");
            // With quantity -1 and no customer, the rules are given failing values, and the catch
            // expects the outcome as a RuleException.
            try
            {
                order.Start();
            }
            catch (RuleException ex)
            {
                Console.WriteLine("RuleException: " + ex.Message);
            }
        }
    }
}
