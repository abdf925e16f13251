#!/usr/bin/env bash
# Builds and runs every test under Xvfb, then prints "N passed, N failed" and keeps dotnet's exit code.
cd "$(dirname "$0")"
export MONO_IOMAP=all
log=$(mktemp)
xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test Tests.csproj "$@" 2>&1 | tee "$log"
code=${PIPESTATUS[0]}
line=$(grep -aE "(Passed|Failed)! +- Failed: +[0-9]+, Passed: +[0-9]+" "$log" | tail -n 1)
rm -f "$log"
passed=$(echo "$line" | sed -E 's/.*Passed: +([0-9]+).*/\1/')
failed=$(echo "$line" | sed -E 's/.*Failed: +([0-9]+),.*/\1/')
echo "${passed:-0} passed, ${failed:-0} failed"
exit $code
