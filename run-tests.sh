#!/bin/bash
# Builds every project of Jaldevo.sln and runs every xunit test project under tests/ with Mono (under Xvfb),
# then prints one line "N passed, N failed". Exits non-zero when the build fails or a test fails.
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Jaldevo.sln -nologo -v:q -clp:ErrorsOnly || exit 1
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net462/xunit.console.exe"
mkdir -p TestResults
rm -f TestResults/*.xml
status=0
for project in tests/*/*.csproj; do
  name=$(basename "$project" .csproj)
  dll=$(dirname "$project")/bin/Debug/net48/$name.dll
  xvfb-run -a mono "$runner" "$dll" -xml "TestResults/$name.xml" || status=1
done
python3 - <<'PY'
import glob, xml.etree.ElementTree as ET
passed = failed = skipped = 0
for f in glob.glob("TestResults/*.xml"):
    for a in ET.parse(f).getroot().iter("assembly"):
        passed += int(a.get("passed", 0)); failed += int(a.get("failed", 0)) + int(a.get("errors", 0)); skipped += int(a.get("skipped", 0))
print(f"{passed} passed, {failed} failed, {skipped} skipped")
PY
exit $status
