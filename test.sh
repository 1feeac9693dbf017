#!/usr/bin/env bash
# Builds Program.sln and runs every tests project listed in it under Mono (and Xvfb),
# then prints "N passed, N failed"; exits non-zero when any test failed or the build failed. A tests project whose run
# writes no results in 5 minutes is run once more, then counts as failed.
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
if ! dotnet build Program.sln -nologo -v:q -clp:ErrorsOnly; then
  echo "build failed"
  echo "0 passed, 1 failed"
  exit 1
fi
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
results="$(mktemp -d)"
for proj in $(dotnet sln Program.sln list | tr '\\' '/' | grep '^tests/.*\.Tests\.csproj$'); do
  name="$(basename "$proj" .csproj)"
  dll="$(dirname "$proj")/bin/Debug/net48/$name.dll"
  # Mono can spin for ever unloading the test domain after the last test (a timer thread being aborted), before
  # the results are written: such a run is ended and the project run once more.
  for try in 1 2; do
    xvfb-run -a timeout -s KILL 300 mono "$runner" "$dll" -noshadow -xml "$results/$name.xml" || true
    [ -f "$results/$name.xml" ] && break
  done
  [ -f "$results/$name.xml" ] || echo "<assemblies><assembly name=\"$name\" passed=\"0\" failed=\"1\" errors=\"0\"/></assemblies>" > "$results/$name.xml"
done
python3 - "$results" <<'PY'
import glob, sys, xml.etree.ElementTree as ET
passed = failed = 0
for f in glob.glob(sys.argv[1] + '/*.xml'):
    for a in ET.parse(f).getroot().iter('assembly'):
        passed += int(a.get('passed', 0))
        failed += int(a.get('failed', 0)) + int(a.get('errors', 0) or 0)
print(f'{passed} passed, {failed} failed')
sys.exit(1 if failed else 0)
PY
