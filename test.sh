#!/usr/bin/env bash
# Builds Program.sln and runs every tests project listed in it under Mono (and Xvfb),
# then prints "N passed, N failed"; exits non-zero when any test failed or the build failed. A tests project whose run
# writes no results in 5 minutes is run up to twice more, then counts as failed.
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
  runs="$name"
  # The console's tests share the stand-ins' one farm of the process, which each class changes (editions, admins, folders):
  # each class runs in a process of its own.
  if [ "$name" = ConsoleFramework.Tests ]; then
    runs="$(grep -ho '^    public \(sealed \)\?class [A-Za-z]*Tests\b' "$(dirname "$proj")"/*.cs | awk -v n="$name" '{print n "." $NF}')"
  fi
  for run in $runs; do
    filter=(); [ "$run" = "$name" ] || filter=(-class "$run")
    # Mono can spin for ever, or now and then abort (handle.c:271), unloading the test domain after the last test
    # (a timer thread being aborted), before the results are written: such a run is ended and run up to twice more.
    # So is a run whose Xvfb display could not be opened, which fails every test that makes a window.
    for try in 1 2 3; do
      xvfb-run -a timeout -s KILL 300 mono "$runner" "$dll" -noshadow "${filter[@]}" -xml "$results/$run.xml" >"$results/$run.log" 2>&1 || true
      cat "$results/$run.log"
      grep -q "Could not open display" "$results/$run.log" && rm -f "$results/$run.xml"
      [ -f "$results/$run.xml" ] && break
    done
    [ -f "$results/$run.xml" ] || echo "<assemblies><assembly name=\"$run\" passed=\"0\" failed=\"1\" errors=\"0\"/></assemblies>" > "$results/$run.xml"
  done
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
