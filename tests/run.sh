#!/usr/bin/env bash
# Builds the solution and runs every test project under Mono and Xvfb; closes with "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build MILEDEX.sln -nologo -v q -clp:ErrorsOnly || exit 1
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
export MONO_IOMAP=all LD_PRELOAD=$PWD/stubs/SerialPeer/libserialshim.so
passed=0; failed=0
log=$(mktemp)
for dll in tests/*/bin/Debug/*.Tests.dll; do
  # Through a file: a process a test leaves behind must not hold up the run. -noreset: Xvfb resets when its last
  # client leaves, and WinForms opens its display just after a short first connection of the same process ends.
  xvfb-run -a -s "-screen 0 1024x768x24 -noreset" mono "$runner" "$dll" -parallel none -noshadow > "$log" 2>&1
  out=$(cat "$log")
  echo "$out" | grep -vE '^\s*$' | tail -n 40
  line=$(echo "$out" | grep -E 'Total: [0-9]+' | tail -n 1)
  if [ -z "$line" ]; then failed=$((failed + 1)); continue; fi
  t=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/'); e=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
  f=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/'); s=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
  passed=$((passed + t - f - s)); failed=$((failed + f + e))
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
