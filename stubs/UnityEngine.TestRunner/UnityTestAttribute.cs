// Stand-in for Unity's test runner: [UnityTest] coroutine tests on NUnit 3, stepped by frames.
using System;
using System.Collections;
using NUnit.Framework;
using NUnit.Framework.Interfaces;
using NUnit.Framework.Internal;
using NUnit.Framework.Internal.Builders;
using NUnit.Framework.Internal.Commands;

namespace UnityEngine.TestTools
{
    // The coroutine runs one frame per "yield return null" and frames for the simulated time of
    // a WaitForSeconds; [SetUp] and [TearDown] run around it as for any test.
    [AttributeUsage(AttributeTargets.Method)]
    public class UnityTestAttribute : NUnitAttribute, ISimpleTestBuilder, IImplyFixture, IWrapTestMethod
    {
        public TestMethod BuildFrom(IMethodInfo method, NUnit.Framework.Internal.Test suite)
        {
            // An expected result lets NUnit accept the IEnumerator return type; the command below
            // runs the coroutine instead of comparing results.
            return new NUnitTestCaseBuilder().BuildTestMethod(method, suite, new TestCaseParameters { ExpectedResult = null, TestName = method.Name });
        }

        public TestCommand Wrap(TestCommand command)
        {
            return new CoroutineCommand(command.Test);
        }

        private class CoroutineCommand : TestCommand
        {
            public CoroutineCommand(NUnit.Framework.Internal.Test test) : base(test)
            {
            }

            public override TestResult Execute(TestExecutionContext context)
            {
                IEnumerator coroutine = (IEnumerator)((TestMethod)Test).Method.MethodInfo.Invoke(context.TestObject, null);
                while (coroutine.MoveNext())
                {
                    if (coroutine.Current is WaitForSeconds wait)
                    {
                        Frames.RunFor(wait.Seconds);
                    }
                    else
                    {
                        Frames.Run();
                    }
                }
                context.CurrentResult.SetResult(ResultState.Success);
                if (context.CurrentResult.AssertionResults.Count > 0)
                {
                    context.CurrentResult.RecordTestCompletion();
                }
                return context.CurrentResult;
            }
        }
    }
}
