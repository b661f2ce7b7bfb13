using System;
using System.Reflection;
using Xunit;

namespace Nvm.Tests
{
    /// <summary>The main program's reflection binder (an internal class, reached through its assembly).</summary>
    public class ReflectionBinderTests
    {
        public class Target
        {
            public int Count;
            public string Name { get; set; }
            public string Echo(string text) => text;
            public T Pick<T>(T value) => value;
        }

        private static Binder NewBinder(params object[] args) =>
            (Binder)Activator.CreateInstance(Assembly.Load("JaldevoNvm").GetType("ReflectionBinder", true), args);

        [Fact]
        public void Binder_MatchesFieldPropertyAndMethodsByTheirTypes()
        {
            var fields = typeof(Target).GetFields();
            Assert.Equal("Count", NewBinder().BindToField(BindingFlags.Default, fields, 5, null)?.Name);

            var property = NewBinder().SelectProperty(BindingFlags.Default, typeof(Target).GetProperties(), typeof(string), new Type[0], null);
            Assert.Equal("Name", property?.Name);

            object[] nullArgs = { null };
            var echo = NewBinder().BindToMethod(BindingFlags.Default, new MethodBase[] { typeof(Target).GetMethod("Echo") }, ref nullArgs, null, null, null, out _);
            Assert.Equal("Echo", echo?.Name);

            object[] args = { 7 };
            var pick = NewBinder(typeof(int), new[] { typeof(int) }).BindToMethod(BindingFlags.Default, new MethodBase[] { typeof(Target).GetMethod("Pick") }, ref args, null, null, null, out _);
            Assert.Equal(7, pick?.Invoke(new Target(), args));
        }
    }
}
