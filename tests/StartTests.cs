/*
 * Runs the start against the business assembly: each public, concrete class with a parameterless
 * constructor is run by full name with "GetType" and no arguments. An unknown class, or a known
 * method given an extra argument, must throw ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheStartCreatesEveryBusinessClassByName()
        {
            List<string> failures = new List<string>();
            // Only classes the start can build without arguments are tried.
            foreach (Type type in Assembly.Load("Evrenia.MMBLL").GetTypes().Where(t => t.IsClass && t.IsPublic && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null))
            {
                try
                {
                    Program.Run(type.FullName, "GetType", new string[0], TestDatabase.Login());
                }
                catch (Exception ex)
                {
                    // Failures are collected so one run reports every class that fails, each with
                    // its innermost exception message.
                    failures.Add(type.FullName + ": " + ex.GetBaseException().Message);
                }
            }
            Assert.Empty(failures);
        }

        [Fact]
        public void AnUnknownClassOrAMethodWithOtherArgumentsIsRefused()
        {
            Assert.Throws<ArgumentException>(() => Program.Run("NoSuchBLL", "GetSelectListColor", new[] { "{}" }, TestDatabase.Login()));
            Assert.Throws<ArgumentException>(() => Program.Run("ColorBLL", "GetSelectListColor", new[] { "{}", "{}" }, TestDatabase.Login()));
        }
    }
}
